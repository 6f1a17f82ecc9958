/*
 * Runs a person registration and profile-edit form. OnInit creates the authentication and people
 * helpers and fills the title and date-of-birth drop-downs. OnLoad hooks the server validators,
 * looks up the signed-in person and, for someone who has logged in before, switches to edit state
 * and hides the password, consent and captcha rows. SubmitClick copies the fields onto a new or
 * existing PeoplePerson and updates or inserts it. For a new person it also mails the user and an
 * admin address and logs the user in. CurrentFormState ends as blank, edit, error or saved.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.UI.Web.Controllers;
using ListItem=System.Web.UI.WebControls.ListItem;

namespace FenviTec.Publisher.UI.Web.Windows
{
	public class UcPersonEditWindow : UcFormWindow
	{
		Authentication _authentication;
		int _personId;
		EmPeople _personEm;
		/// <summary>
		/// Reads the personalised message templates for both outgoing emails.
		/// </summary>
		private readonly EmUserMessages _messageEntityManager;
		public UcPersonEditWindow()
		{
			_messageEntityManager = new EmUserMessages();
		}

		public HtmlGenericControl AcceptPpRow { get; set; }
		public CheckBox AcceptPpField { get; set; }
		public CustomValidator AcceptPpVal { get; set; }
		public HtmlGenericControl AcceptTandCRow { get; set; }
		public CheckBox AcceptTandCField { get; set; }
		public CustomValidator AcceptTandCVal { get; set; }
		public CompareValidator ConfirmPassComVal { get; set; }
		public HtmlGenericControl ConfirmPassRow { get; set; }
		public TextBox ConfirmPassField { get; set; }
		public DropDownList DobDayField { get; set; }
		public DropDownList DobMonthField { get; set; }
		public DropDownList DobYearField { get; set; }
		public TextBox DobField { get; set; }
		public CustomValidator DobCusVal { get; set; }
		public TextBox EmailField { get; set; }
		public TextBox MobileNoField { get; set; }
		public TextBox NameField { get; set; }
		public TextBox OrgField { get; set; }
		public CustomValidator PassCusVal { get; set; }
		public HtmlGenericControl PassRow { get; set; }
		public RegularExpressionValidator PassRegExpVal { get; set; }
		public RequiredFieldValidator PassReqVal { get; set; }
		public TextBox PassField { get; set; }
		public CheckBox ReceiveEmailField { get; set; }
		public HtmlGenericControl ReceiveEmailRow { get; set; }
		public CheckBox RememberMeField { get; set; }
		public HtmlGenericControl RememberMeRow { get; set; }
		public TextBox SurnameField { get; set; }
		public DropDownList TitleField { get; set; }
        public TextBox UsernameField { get; set; }

        public string EmailTemplateKeyText { get; set; }
        public string EmailTemplateKeyHtml { get; set; }
        public string EmailSubjectLine { get; set; }

		public override void OnInit(object sender, EventArgs e)
		{
			// Created here, ahead of base.OnInit, so OnLoad and SubmitClick find them in place.
			_authentication = new Authentication();
			_personEm = new EmPeople();

			base.OnInit(sender, e);

			// Filled during init so the items exist when posted selections are restored and when
			// FillOutForm selects values through FindByValue.
			PopulateTitleDropDownList(TitleField);

			PopulateDropDownListFromFormVal(DobDayField, "DateDay", "Day", null);
			PopulateDropDownListFromFormVal(DobMonthField, "DateMonth", "Mnth", null);
			PopulateYearDropDownList(DobYearField, 100, -13);
		}

		public override void OnLoad(object sender, EventArgs e)
		{
			// Handlers are attached on every request because event wiring is not kept across
			// postbacks; each null check lets markup leave a validator out.
			if (DobCusVal != null)
			{
				DobCusVal.ServerValidate += DobCusValServerValidate;
			}
			if (PassCusVal != null)
			{
				PassCusVal.ServerValidate += PassCusValServerValidate;
			}
			if (AcceptPpVal != null)
			{
				AcceptPpVal.ServerValidate += AcceptPpValServerValidate;
			}
			if (AcceptTandCVal != null)
			{
				AcceptTandCVal.ServerValidate += AcceptTandCValServerValidate;
			}

			_personId = _authentication.GetPersonId();

			// Blank is the default; a signed-in person gets edit state only after logging in at
			// least once.
			CurrentFormState = "blank";
			if (_personId > 0)
			{
				var person = _personEm.SelectPersonById(_personId);
				if ((person != null) && (person.NoTimesLoggedIn > 0))
				{
					var controls = new List<Control> {PassRow, ConfirmPassRow, AcceptTandCRow, AcceptPpRow, CaptchaRow, CaptchaImageRow};
				    DisableControls(controls);
					CurrentFormState = "edit";
					// Filled on the first request only, so on postback the user's submitted values
					// are not overwritten by the stored ones.
					if (!UcPage.IsPostBack)
						FillOutForm(_personId);
				}
			}

			// Called after CurrentFormState is decided, so the base load sees the final state.
			base.OnLoad(sender, e);
		}

		public override void SubmitClick(object sender, EventArgs e)
		{
			HttpContext context = HttpContext.Current;
			// Starts as error, so any early return below leaves the form in error state without
			// calling base.SubmitClick.
			CurrentFormState = "error";
			if (UcPage.IsValid)
			{
				string email = (EmailField != null) ? context.Server.HtmlEncode(EmailField.Text) : null;
				// With no username field, the email becomes the username.
				string username = ((UsernameField != null) ? context.Server.HtmlEncode(UsernameField.Text) : email);
				string password = null;
				string confirmPassword = null;
				if ((PassField != null) && (PassField.Enabled) && (PassField.Text.Length > 0))
				{
					// Both entries are HTML-encoded and lower-cased before they are compared and
					// passed on, so password matching ignores case.
					password = context.Server.HtmlEncode(PassField.Text).ToLower();
					confirmPassword = context.Server.HtmlEncode(ConfirmPassField.Text).ToLower();
				}
				// A password is generated when there is no password field or an enabled field was
				// left empty. When the field is disabled, password stays null.
				if ((PassField == null) || ((PassField != null) && (PassField.Enabled) && (PassField.Text.Length <= 0)))
				{
					password = Authentication.GenerateNewPassword();
					confirmPassword = password;
				}

                // Compared case-insensitively, so a username Abc with password abc is refused. The
                // check is skipped when the password field is disabled or absent.
                if (((!string.IsNullOrEmpty(username)) && (!string.IsNullOrEmpty(password)) && ((PassField != null) && (PassField.Enabled)) && (username.ToLower() == password.ToLower())))
				{
                    ErrorContent = "Username and password cannot be the same";
					return;
				}

				if ((AcceptTandCField != null) && (AcceptTandCField.Enabled) &&(!AcceptTandCField.Checked))
				{
					ErrorContent = "You must accept the Terms and Conditions";
					return;
				}

				bool rememberMe = ((RememberMeField != null) && (RememberMeField.Enabled) && (RememberMeField.Checked));
				// Proceeds when the password field is disabled or the two entries match; a
				// generated password always matches because confirmPassword was set to it.
				if (((PassField != null) && (!PassField.Enabled)) || (password == confirmPassword))
				{
					// An id above zero loads the stored record for update; otherwise a blank
					// record is built for insert. A null lookup skips saving but still reaches
					// base.SubmitClick in error state.
					PeoplePerson person = (_personId > 0) ? _personEm.SelectChildById(_personId) : new PeoplePerson();
					if (person != null)
					{
						if (TitleField != null)
						{
							person.Title = context.Server.HtmlEncode(TitleField.SelectedValue);
						}
						if (NameField != null)
						{
							person.Name = context.Server.HtmlEncode(NameField.Text);
						}
						if (SurnameField != null)
						{
							person.Surname = context.Server.HtmlEncode(SurnameField.Text);
						}
						if (OrgField != null)
						{
							person.Organisation = context.Server.HtmlEncode(OrgField.Text);
						}
						if (MobileNoField != null)
						{
							person.MobileNo = context.Server.HtmlEncode(MobileNoField.Text);
						}
						if (string.IsNullOrEmpty(username))
						{
							//if no username, use the mobile number as the username
							username = person.MobileNo;
						}
						person.Email = email;
						DateTime dob;
						// DobField holds the date that DobCusValServerValidate wrote from the
						// drop-downs; text that does not parse leaves the date untouched.
						if ((DobField != null) && DateTime.TryParse(context.Server.HtmlEncode(DobField.Text), out dob))
						{
							person.DateOfBirthDateTime = dob;
						}
						if ((ReceiveEmailField != null) && (ReceiveEmailField.Enabled))
						{
							person.ReceiveEmail = ReceiveEmailField.Checked;
						}
						else
						{
							// With no enabled checkbox, the person is opted in to email by
							// default.
							person.ReceiveEmail = true;
						}
						person.UserChangedDetails = true;
						if (_personId <= 0)
						{
							// New registrations start inactive and are stamped with UTC time,
							// which ToLocalTimeFormatted later shows in local time.
							person.Active = false;
                            person.ActiveChangeDateTime = DateTime.UtcNow;
						}
						person.Username = username;
						if ((AcceptTandCField != null) && (AcceptTandCField.Enabled))
						{
							person.AcceptedTermsAndConditions = AcceptTandCField.Checked;
						}
						if ((AcceptPpField != null) && (AcceptPpField.Enabled))
						{
							person.AcceptedPrivacyPolicy = AcceptPpField.Checked;
						}
						if (_personId > 0)
						{
							// A positive return means the update succeeded; otherwise the
							// manager's message is shown.
							if (_personEm.UpdatePerson(person, password) > 0)
							{
								CurrentFormState = "saved";
								_authentication.UpdatePersonInfo(person.ID);
							}
							else
							{
								ErrorContent = _personEm.Message;
							}
						}
						else
						{
							if (_personEm.InsertPerson(person, password) > 0)
							{
								CurrentFormState = "saved";
								// Both mails go out before login; a send failure only sets Message
								// and does not undo the save.
								SendWelcomeEmail(person);
                                SendAdminEmail(person);
								// Signs the new user in with the chosen or generated password and
								// NextUrl. A failed login keeps the saved state but shows the
								// error.
								if (!_authentication.LoginPerson(person.Username, password, rememberMe, NextUrl))
								{
									ErrorContent = _authentication.Message;
								}
							}
							else
							{
								ErrorContent = _personEm.Message;
							}
						}
					}
				}
				else
				{
					// Mismatched passwords show the compare validator's message.
					ErrorContent = ConfirmPassComVal.ErrorMessage;
				}
				// Reached whenever the page was valid and no early return fired, after the state
				// and ErrorContent are final.
				base.SubmitClick(sender, e);
			}
		}

        /// <summary>
        /// Each part falls back when its template key yields nothing: the subject to a text naming
        /// the Domain_Name setting, and the body to DefaultAdminWelcomeEmail. The HTML body has no
        /// fallback and is passed as returned. The mail goes to the Admin_Email setting with a null
        /// sender.
        /// </summary>
        private void SendAdminEmail(PeoplePerson person)
        {
            var strDomain = ConfigurationManager.AppSettings["Domain_Name"];

            string emailSubjectText = _messageEntityManager.SelectPersonalisedMessageByKey("WebsiteWelcomeEmailAdminSubject", person);
            if (string.IsNullOrEmpty(emailSubjectText))
            {
                emailSubjectText = "New registration on " + strDomain;
            }

            string emailText = _messageEntityManager.SelectPersonalisedTemplateMessageByKey("WebsiteWelcomeEmailAdminText", person);
            if (string.IsNullOrEmpty(emailText))
            {
                emailText = DefaultAdminWelcomeEmail(person);
            }

            string emailHtml = _messageEntityManager.SelectPersonalisedTemplateMessageByKey("WebsiteWelcomeEmailAdminHTML", person);

            var email = new Email(null, ConfigurationManager.AppSettings["Admin_Email"], emailSubjectText, emailText, emailHtml);
            if (!email.Send())
            {
                Message = email.Error;
            }
        }

        private static string DefaultAdminWelcomeEmail(PeoplePerson person)
        {
            // Placeholders in braces are filled for this person by EmUserMessages.ReplaceValues.
            var emailText = new StringBuilder();
            emailText.AppendLine("Dear {Organisation.Name},").AppendLine();
            emailText.AppendLine("There has been a new registration on the {Website.Name} website.").AppendLine();
            emailText.AppendLine("The details are:").AppendLine();
            emailText.AppendLine("Name: {Person.Title} {Person.Name} {Person.Surname}").AppendLine();
            emailText.AppendLine("Email Address: {Person.Email}").AppendLine();
            emailText.AppendLine("Kind Regards,").AppendLine();
            emailText.AppendLine("{Website.Name}").AppendLine();

            return EmUserMessages.ReplaceValues(emailText.ToString(), person);
        }

        void SendWelcomeEmail(PeoplePerson person)
		{
			var strDomain = ConfigurationManager.AppSettings["Domain_Name"];
			var strFrom = ConfigurationManager.AppSettings["Email_From"];

			// A configured EmailSubjectLine is personalised first. The stored
			// WebsiteWelcomeEmailSubject is used only when that yields null, and an empty result
			// falls through to the domain default.
			var emailSubjectText = EmUserMessages.ReplaceValues(EmailSubjectLine, person) ?? _messageEntityManager.SelectPersonalisedMessageByKey("WebsiteWelcomeEmailSubject", person);
			if (string.IsNullOrEmpty(emailSubjectText))
			{
				emailSubjectText = "Welcome to " + strDomain;
			}

            // Template keys can be overridden per control instance; unset keys use the standard
            // welcome keys.
            var emailTextKey = EmailTemplateKeyText ?? "WebsiteWelcomeEmailText";
			var emailText = _messageEntityManager.SelectPersonalisedTemplateMessageByKey(emailTextKey, person);
			if (string.IsNullOrEmpty(emailText))
			{
			    emailText = DefaultWelcomeEmail(person);
			}

            var emailHtmlKey = EmailTemplateKeyHtml ?? "WebsiteWelcomeEmailHTML";
		    var emailHtml = _messageEntityManager.SelectPersonalisedTemplateMessageByKey(emailHtmlKey, person);
            
            // Sent from the Email_From setting to the person's own address.
            var email = new Email(strFrom, person.Email, emailSubjectText, emailText, emailHtml);
			if (!email.Send())
			{
				Message = email.Error;
			}
		}

	    private static string DefaultWelcomeEmail(PeoplePerson person)
	    {
	        // Default body used when no text template is stored; its placeholders are replaced for
	        // the person.
	        var emailText = new StringBuilder();
	        emailText.AppendLine("Dear {Person.Name} {Person.Surname}").AppendLine();
	        emailText.AppendLine("Thank you for registering with {Website.Name}").AppendLine();
	        emailText.AppendLine("We are now processing your application and will be in touch").AppendLine();
	        emailText.AppendLine("Thank you for using our site.").AppendLine();
	        emailText.AppendLine("Kind Regards,").AppendLine();
	        emailText.AppendLine("The {Organisation.Name} team.");

            return EmUserMessages.ReplaceValues(emailText.ToString(), person);
	    }

	    void FillOutForm(int personId)
		{
			PeoplePerson person = _personEm.SelectChildById(personId);
			if (person != null)
			{
				// Values are stored HTML-encoded, as SubmitClick saves them.
				HttpServerUtility server = HttpContext.Current.Server;
				if (TitleField != null)
				{
					TitleField.SelectedValue = person.Title;
				}
				if (NameField != null)
				{
					NameField.Text = server.HtmlDecode(person.Name);
				}
				if (SurnameField != null)
				{
					SurnameField.Text = server.HtmlDecode(person.Surname);
				}
				if (OrgField != null)
				{
					OrgField.Text = server.HtmlDecode(person.Organisation);
				}
				if (EmailField != null)
				{
					EmailField.Text = server.HtmlDecode(person.Email);
				}
				// Works only after OnInit has filled the drop-down items.
				UnParseDateTimeDropDowns(person.DateOfBirthDateTime, DobDayField, DobMonthField, DobYearField);
                if (UsernameField != null)
                {
                    UsernameField.Text = server.HtmlDecode(person.Username);
                }
				if (MobileNoField != null)
				{
					MobileNoField.Text = server.HtmlDecode(person.MobileNo);
				}
				if (ReceiveEmailField != null)
				{
					ReceiveEmailField.Checked = person.ReceiveEmail;
				}
			}
			else
			{
				// With no stored record, the password becomes required.
				PassReqVal.Enabled = true;
			}
		}

		/// <summary>
		/// Selects day and month as two-digit values and the year unpadded, so day 5 and month 3
		/// look up "05" and "03". A missing item leaves that list unchanged, and an unset date
		/// (MinValue) or any null list does nothing.
		/// </summary>
		private static void UnParseDateTimeDropDowns(DateTime dateTime, ListControl dayField, ListControl monthField, ListControl yearDropDownList)
		{
			if ((dateTime == DateTime.MinValue) || (dayField == null) || (monthField == null) || (yearDropDownList == null))
			{
				return;
			}
			if (dayField.Items.FindByValue(dateTime.Day.ToString("00")) != null)
			{
				dayField.SelectedValue = dateTime.Day.ToString("00");
			}
			if (monthField.Items.FindByValue(dateTime.Month.ToString("00")) != null)
			{
				monthField.SelectedValue = dateTime.Month.ToString("00");
			}
			if (yearDropDownList.Items.FindByValue(dateTime.Year.ToString()) != null)
			{
				yearDropDownList.SelectedValue = dateTime.Year.ToString();
			}
		}

		protected void DobCusValServerValidate(object source, ServerValidateEventArgs args)
		{
			// Each custom validator decides only while the page still counts as valid; once a
			// validator has been marked invalid, args keeps its incoming value.
			if (UcPage.IsValid)
			{
				bool isValid = false;
				if ((DobDayField != null) && (DobDayField.SelectedValue != null))
				{
					var dateTime = ParseDateTimeDropDowns(DobDayField, DobMonthField, DobYearField);
					if (dateTime != DateTime.MinValue)
					{
						// Writes the combined date into DobField in the DateFormat pattern, which
						// SubmitClick later parses.
						DobField.Text = dateTime.ToString(DateFormat);
						isValid = true;
					}
				}
				args.IsValid = isValid;
			}
		}

		protected void PassCusValServerValidate(object source, ServerValidateEventArgs args)
		{
			if (UcPage.IsValid)
			{
				// Needs both UsernameField and PassField to be present; the two are compared after
				// the same encoding and lower-casing that SubmitClick applies.
				args.IsValid = (HttpContext.Current.Server.HtmlEncode(UsernameField.Text).ToLower() != HttpContext.Current.Server.HtmlEncode(PassField.Text).ToLower());
			}
		}

		protected void AcceptPpValServerValidate(object source, ServerValidateEventArgs args)
		{
			if (UcPage.IsValid)
			{
				args.IsValid = AcceptPpField.Checked;
			}
		}

		protected void AcceptTandCValServerValidate(object source, ServerValidateEventArgs args)
		{
			if (UcPage.IsValid)
			{
                args.IsValid = AcceptTandCField.Checked;
			}
		}

        /// <summary>
        /// Builds a day/month/year string such as 5/3 followed by the year and parses it with the
        /// current culture, so that culture's field order decides what it means. A non-numeric
        /// selection or an impossible date, such as day 31 in month 2, returns MinValue.
        /// </summary>
        public static DateTime ParseDateTimeDropDowns(DropDownList dayField, DropDownList monthField, DropDownList yearDropDownList)
		{
			var dateTime = DateTime.MinValue;
			int day;
			int mnth;
			int year;
            HttpServerUtility serverUtility = HttpContext.Current.Server;
			if (int.TryParse(serverUtility.HtmlEncode(dayField.SelectedValue), out day) && int.TryParse(serverUtility.HtmlEncode(monthField.SelectedValue), out mnth) && int.TryParse(serverUtility.HtmlEncode(yearDropDownList.SelectedValue), out year))
			{
				var dateString = new StringBuilder();
				dateString.Append(day.ToString());
				dateString.Append("/").Append(mnth.ToString());
				dateString.Append("/").Append(year.ToString());
				DateTime.TryParse(dateString.ToString(), out dateTime);
			}
			return dateTime;
		}

	}
}
