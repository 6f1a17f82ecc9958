/*
 * Builds one email from values fixed at construction and sends it over SMTP, reporting the outcome
 * through the returned flag and the Error text rather than by throwing. An empty sender or
 * recipient is filled from the Email_From application setting. Send checks both addresses and
 * builds a MailMessage with a plain-text body and an optional HTML alternate view. It then hands
 * the message to an SmtpClient configured from the application's mail settings.
 */
using System;
using System.Net.Mail;
using System.Net.Mime;

namespace FenviTec.Publisher.UI.Web.Controllers
{
    public class Email
    {
		private const string NoHostError = "No host defined";
		private const string CouldNotSendError = "Could not send Message.";
		private const string FromToAddressNullError = "From or To addresses were null.";

		private readonly string _from;
		private readonly string _to;
    	private readonly string _subject;
    	private readonly string _bodyText;
    	private readonly string _bodyHtml;

    	private string _error;

    	public Email(string from, string to, string subject, string bodyText, string bodyHtml)
        {
            _from = from;
			if (string.IsNullOrEmpty(from))
			{
				_from = System.Configuration.ConfigurationManager.AppSettings["Email_From"];
			}
			
            _to = to;
			if (string.IsNullOrEmpty(to))
			{
				// An empty recipient falls back to the same Email_From setting as the sender, so
				// such a message is addressed to the configured sender address.
				_to = System.Configuration.ConfigurationManager.AppSettings["Email_From"];
			}

        	_subject = subject;

			_bodyText = bodyText;
			
			_bodyHtml = bodyHtml;
        }

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool Send()
		{
			var retStatus = false;

			// Both addresses can still be empty when the setting is missing; that case skips
			// sending and records FromToAddressNullError.
			if (!string.IsNullOrEmpty(_from) && !string.IsNullOrEmpty(_to))
			{
				try
				{
					// Build mail message.
					using (var msg = new MailMessage(_from, _to))
					{
						msg.ReplyTo = new MailAddress(_from);
						msg.Subject = _subject;
						msg.Body = _bodyText;

						// Add HTML body.
						if (!string.IsNullOrEmpty(_bodyHtml))
						{
							var contentType = new ContentType("text/html");
							var alternateView = AlternateView.CreateAlternateViewFromString(_bodyHtml, contentType);
							msg.AlternateViews.Add(alternateView);
						}

						// Send using SMTP server.
						using (var mailClient = new SmtpClient())
						{
							// The parameterless SmtpClient takes Host and Port from the
							// application's system.net mail settings; an empty Host returns false
							// with NoHostError.
							if (!string.IsNullOrEmpty(mailClient.Host))
							{
								// Port 587 => enable SSL.
								if (mailClient.Port == 587)
								{
									mailClient.EnableSsl = true;
								}

								// Set Timeout to 36 seconds.
								mailClient.Timeout = 36000;
								mailClient.Send(msg);

								// True is returned only here, after SmtpClient.Send returned
								// without throwing; a success does not clear an Error left by an
								// earlier call.
								retStatus = true;
							}
							else
							{
								_error = NoHostError;
							}
						}
					}
				}
				catch (SmtpException smtpEx)
				{
					// GetBaseException returns the innermost exception, so the recorded text names
					// the root cause rather than the SMTP wrapper.
					var ex = smtpEx.GetBaseException();
					_error = CouldNotSendError + " Error:" + ex.Message;
				}
				catch (Exception ex)
				{
					// Any other failure, such as a malformed address rejected by the MailMessage
					// or MailAddress constructors, also ends here, so Send does not throw.
					var e = ex.GetBaseException();
					_error = "Error: " + e.Message;
				}
			}
			else
			{
				_error = FromToAddressNullError;
			}

			return retStatus;
		}

    	public string Error
    	{
    		get
    		{
    			return _error;
    		}
			set
			{
				_error = value;
			}
    	}
    }
}
