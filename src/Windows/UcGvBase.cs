/*
 * Wraps a grid-view controller behind a user control. OnInit copies the control's texts, URLs,
 * buttons, labels, data source and GridView onto UcGridView, and only then calls the controller's
 * OnInit; OnLoad forwards in the same way. The controller's string state travels in the control's
 * control state, packed together with the base state by SaveControlState and split again by
 * LoadControlState. The sort, filter and state properties pass straight through to the controller.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using FenviTec.Publisher.Data.Interfaces;
    using FenviTec.Publisher.UI.Web.ViewsInterfaces;
    using FenviTec.Publisher.UI.Web.Controllers;

    public class UcGvBase<TParent, TChild> : UcBase, IGridViewBase
        where TParent : IDataEntities<TChild>
        where TChild : IDataEntity
    {
        #region Event Handlers

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Register the control to persist the control state.
            this.Page.RegisterRequiresControlState(this);
            // Without a controller, the control still registers for control state but does nothing
            // else, and SaveControlState then returns only the base state.
            if (UcGridView == null)
            {
                return;
            }

            // All settings are copied first so that the controller already holds them when its
            // OnInit runs below.
            UcGridView.FormTitle = this.FormTitle;
            UcGridView.BlankContent = this.BlankContent;
            UcGridView.SavedContent = this.SavedContent;
            UcGridView.EditContent = this.EditContent;
            UcGridView.ErrorContent = this.ErrorContent;

            UcGridView.SelectUrl = this.SelectUrl;
            UcGridView.CancelUrl = this.CancelUrl;
            UcGridView.ReturnUrl = this.ReturnUrl;
            UcGridView.NextUrl = this.NextUrl;
            UcGridView.LinkUrl = this.LinkUrl;

            UcGridView.SubmitButtonText = this.SubmitButtonText;
            UcGridView.SubmitButtonBlankText = this.SubmitButtonBlankText;
            UcGridView.SubmitButtonEditText = this.SubmitButtonEditText;

            UcGridView.UcPage = this.Page;
            UcGridView.FieldSet = this.FieldSet;
            UcGridView.BlankContentLabel = this.BlankContentLabel;
            UcGridView.CancelButton = this.CancelButton;
            UcGridView.ClearButton = this.ClearButton;
            UcGridView.EditContentLabel = this.EditContentLabel;
            UcGridView.ErrorContentLabel = this.ErrorContentLabel;
            UcGridView.FormTitleLegend = this.FormTitleLegend;
            UcGridView.SavedContentLabel = this.SavedContentLabel;
            UcGridView.SearchSubmitButton = this.SearchSubmitButton;
            UcGridView.SearchClearButton = this.SearchClearButton;
            UcGridView.SearchCancelButton = this.SearchCancelButton;
            UcGridView.SearchPanel = this.SearchPanel;
            UcGridView.SearchShowButton = this.SearchShowButton;
            UcGridView.SubmitButton = this.SubmitButton;
            UcGridView.CancelButton = this.CancelButton;

            UcGridView.DcDataSource = this.DcDataSource;
            UcGridView.GvControl = this.GvControl;
            UcGridView.OnInit(this, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (UcGridView != null)
            {
                // The controller gets its load step only after the base control's own OnLoad has
                // run.
                UcGridView.OnLoad(this, e);
            }
        }

        protected override object SaveControlState()
        {
            // There are three state shapes. Base and controller state together give a Pair of the
            // two, controller state alone is stored as the bare string, and otherwise the base
            // state, possibly null, is returned unchanged.
            object savedState = base.SaveControlState();
            if (UcGridView != null && UcGridView.ControlState != null)
            {
                if (savedState != null)
                {
                    return new Pair(savedState, UcGridView.ControlState);
                }
                return UcGridView.ControlState;
            }
            return savedState;
        }

        /// <summary>
        /// ASP.NET calls this on postback after Init and before Load, so the restored state is in
        /// place for the controller's load step.
        /// </summary>
        protected override void LoadControlState(object state)
        {
            if (state == null)
            {
                return;
            }
            // Reverses SaveControlState by shape: a Pair is split into base and controller state,
            // a string goes to the controller alone, and anything else belongs to the base.
            var pair = state as Pair;
            if (pair != null)
            {
                base.LoadControlState(pair.First);
                UcGridView.ControlState = (string)pair.Second;
                return;
            }
            if (state is string)
            {
                UcGridView.ControlState = (string)state;
                return;
            }
            base.LoadControlState(state);
        }

        #endregion

        #region Properties

        #region Interface Properties
        /// <summary>
        /// These pass-through properties need UcGridView to be set; if it is null, reading or
        /// writing them throws a NullReferenceException.
        /// </summary>
        public string SortExpression
        {
            get
            {
                return UcGridView.SortExpression;
            }
            set
            {
                UcGridView.SortExpression = value;
            }
        }

        public string SortDirection
        {
            get
            {
                return UcGridView.SortDirection;
            }
            set
            {
                UcGridView.SortDirection = value;
            }
        }

        public string FilterExpressions
        {
            get
            {
                return UcGridView.FilterExpressions;
            }
            set
            {
                UcGridView.FilterExpressions = value;
            }
        }

        public string ControlState
        {
            get
            {
                return UcGridView.ControlState;
            }
            set
            {
                UcGridView.ControlState = value;
            }
        }

        #endregion

        #region Auto Properties

        public ObjectDataSource DcDataSource { get; set; }

        /// <summary>
        /// The controller this control configures and forwards to. It must be assigned before
        /// OnInit for the wiring there to happen.
        /// </summary>
        public IGridViewUc<TParent, TChild> UcGridView { get; set; }

        public GridView GvControl { get; set; }

        public HtmlGenericControl SearchPanel { get; set; }

        public Button SearchShowButton { get; set; }

        public Button SearchSubmitButton { get; set; }

        public Button SearchClearButton { get; set; }

        public Button SearchCancelButton { get; set; }

        #endregion

        #endregion
    }
}
