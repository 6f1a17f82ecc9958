/*
 * Extends the form-base wiring for controls built around a DetailsView bound to an
 * ObjectDataSource. OnInit first runs the base wiring and registers for control state. It then
 * copies texts, URLs, buttons and the data controls onto UcDetailsView and calls its OnInit, and
 * OnLoad forwards in the same way. Sorting, filtering and a state string live on UcDetailsView and
 * are only exposed here. That state string is carried across postbacks in ASP.NET control state,
 * which survives even when view state is disabled.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.UI.Web.Controls;
using FenviTec.Publisher.UI.Web.ViewsInterfaces;

namespace FenviTec.Publisher.UI.Web.Controllers
{
	public class UcDvBase<TParent, TChild> : UcBase, IDetailsViewBase where TParent : IDataEntities<TChild> where TChild : IDataEntity
	{
		/// <summary>
		/// These pass-throughs dereference UcDetailsView directly, so it must be assigned before
		/// any of them is read or set.
		/// </summary>
		public string SortExpression
		{
			get { return UcDetailsView.SortExpression; }
			set { UcDetailsView.SortExpression = value; }
		}
        public string SortDirection
		{
			get { return UcDetailsView.SortDirection; }
			set { UcDetailsView.SortDirection = value; }
		}
		public string FilterExpressions
		{
			get { return UcDetailsView.FilterExpressions; }
			set { UcDetailsView.FilterExpressions = value; }
		}
		public string ControlState
		{
			get { return UcDetailsView.ControlState; }
			set { UcDetailsView.ControlState = value; }
		}

		public ObjectDataSource DcDataSource { get; set; }
		public IDetailsViewUc<TParent, TChild> UcDetailsView { get; set; }
        public DetailsView DvControl { get; set; }
        public Button CancelEditButton { get; set; }
        public Button PrevButton { get; set; }
        public Button EditButton { get; set; }
        public Button NextButton { get; set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Without this registration ASP.NET never calls SaveControlState or LoadControlState
            // below for this control.
            Page.RegisterRequiresControlState(this);

            if (UcDetailsView == null)
            {
                return;
            }

            UcDetailsView.FormTitle = FormTitle;
            UcDetailsView.BlankContent = BlankContent;
            UcDetailsView.SavedContent = SavedContent;
            UcDetailsView.EditContent = EditContent;
            UcDetailsView.ErrorContent = ErrorContent;
            UcDetailsView.SelectUrl = SelectUrl;
            UcDetailsView.CancelUrl = CancelUrl;
            UcDetailsView.ReturnUrl = ReturnUrl;
            UcDetailsView.NextUrl = NextUrl;
            UcDetailsView.LinkUrl = LinkUrl;
            UcDetailsView.PreviousUrl = PreviousUrl;
            UcDetailsView.SubmitButtonText = SubmitButtonText;
            UcDetailsView.SubmitButtonBlankText = SubmitButtonBlankText;
            UcDetailsView.SubmitButtonEditText = SubmitButtonEditText;
            UcDetailsView.UcPage = Page;
            UcDetailsView.FieldSet = FieldSet;
            UcDetailsView.BlankContentLabel = BlankContentLabel;
            UcDetailsView.CancelButton = CancelButton;
            UcDetailsView.CancelEditButton = CancelEditButton;
            UcDetailsView.ClearButton = ClearButton;
            UcDetailsView.EditContentLabel = EditContentLabel;
            UcDetailsView.ErrorContentLabel = ErrorContentLabel;
            UcDetailsView.FormTitleLegend = FormTitleLegend;
            UcDetailsView.SavedContentLabel = SavedContentLabel;
            UcDetailsView.PrevButton = PrevButton;
            UcDetailsView.NextButton = NextButton;
            UcDetailsView.EditButton = EditButton;
            UcDetailsView.SubmitButton = SubmitButton;
            UcDetailsView.DcDataSource = DcDataSource;
            UcDetailsView.DvControl = DvControl;

            UcDetailsView.OnInit(this, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (UcDetailsView != null)
            {
                UcDetailsView.OnLoad(this, e);
            }
        }

		/// <summary>
		/// Combines the base state with the details view's string. When both are present the result
		/// is Pair(base, text); with no base state it is the bare string; with no details view or
		/// no string it is the base state alone, which may be null.
		/// </summary>
		protected override object SaveControlState()
		{
			object stateInfo = base.SaveControlState();
			if ((UcDetailsView == null) || (UcDetailsView.ControlState == null))
			{
				return stateInfo;
			}
			return (stateInfo != null) ? new Pair(stateInfo, UcDetailsView.ControlState) : UcDetailsView.ControlState;
		}

		/// <summary>
		/// Reverses SaveControlState by the shape that was stored. A Pair is split between the base
		/// and the details view, a bare string goes to the details view, and anything else goes to
		/// the base. A Pair's second item is cast to string, matching how it was saved.
		/// </summary>
		protected override void LoadControlState(object state)
		{
			// Nothing was saved, so neither the base nor the details view is restored.
			if (state == null)
			{
				return;
			}
			var pair = state as Pair;
			if (pair != null)
			{
				base.LoadControlState(pair.First);
				if (UcDetailsView != null)
				{
					UcDetailsView.ControlState = (string)pair.Second;
				}
			}
			else if (state is string)
			{
				if (UcDetailsView != null)
				{
					UcDetailsView.ControlState = (string)state;
				}
			}
			else
			{
				base.LoadControlState(state);
			}
		}
	}
}
