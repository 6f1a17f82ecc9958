/*
 * Hosts a repeater-view controller inside a user control, doing for a Repeater what UcGvBase does
 * for a GridView. OnInit hands the controller the form's texts, two URLs, buttons, labels, data
 * source and Repeater, then runs its initialisation; OnLoad forwards the load after the base.
 * Control state carries the controller's string state alongside the base state. The sort, filter
 * and state properties read and write the controller directly.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using FenviTec.Publisher.Data.Interfaces;
    using FenviTec.Publisher.UI.Web.ViewsInterfaces;
    using FenviTec.Publisher.UI.Web.Controllers;

    public class UcRepeaterBase<TParent, TChild> : UcBase, IRepeaterViewBase
        where TParent : IDataEntities<TChild>
        where TChild : IDataEntity
    {
        #region Event Handlers

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Register the control to persist the control state.
            this.Page.RegisterRequiresControlState(this);
            // A missing controller leaves the registration in place but skips all wiring, and
            // SaveControlState then keeps only the base state.
            if (UcRepeaterView == null)
            {
                return;
            }

            // Only the return and next URLs are passed on here. All values are set before
            // UcRepeaterView.OnInit so the controller starts with them.
            UcRepeaterView.FormTitle = this.FormTitle;
            UcRepeaterView.BlankContent = this.BlankContent;
            UcRepeaterView.SavedContent = this.SavedContent;
            UcRepeaterView.EditContent = this.EditContent;
            UcRepeaterView.ErrorContent = this.ErrorContent;
            UcRepeaterView.ReturnUrl = this.ReturnUrl;
            UcRepeaterView.NextUrl = this.NextUrl;

            UcRepeaterView.SubmitButtonText = this.SubmitButtonText;
            UcRepeaterView.SubmitButtonBlankText = this.SubmitButtonBlankText;
            UcRepeaterView.SubmitButtonEditText = this.SubmitButtonEditText;

            UcRepeaterView.UcPage = this.Page;
            UcRepeaterView.FieldSet = this.FieldSet;
            UcRepeaterView.BlankContentLabel = this.BlankContentLabel;
            UcRepeaterView.CancelButton = this.CancelButton;
            UcRepeaterView.ClearButton = this.ClearButton;
            UcRepeaterView.EditContentLabel = this.EditContentLabel;
            UcRepeaterView.ErrorContentLabel = this.ErrorContentLabel;
            UcRepeaterView.FormTitleLegend = this.FormTitleLegend;
            UcRepeaterView.SavedContentLabel = this.SavedContentLabel;
            UcRepeaterView.SubmitButton = this.SubmitButton;
            UcRepeaterView.CancelButton = this.CancelButton;

            UcRepeaterView.DcDataSource = this.DcDataSource;
            UcRepeaterView.RepeaterControl = this.RepeaterControl;
            UcRepeaterView.OnInit(this, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Load is forwarded only when a controller is set, and always after the base control's
            // own load.
            if (UcRepeaterView != null)
            {
                UcRepeaterView.OnLoad(this, e);
            }
        }

        protected override object SaveControlState()
        {
            // Packs the two states: a Pair when both exist, the controller's string alone when the
            // base has none, or the base state, which may be null, when the controller has
            // nothing.
            object savedState = base.SaveControlState();
            if (UcRepeaterView != null && UcRepeaterView.ControlState != null)
            {
                if (savedState != null)
                {
                    return new Pair(savedState, UcRepeaterView.ControlState);
                }
                return UcRepeaterView.ControlState;
            }
            return savedState;
        }

        /// <summary>
        /// ASP.NET calls this on postback between Init and Load. It unpacks each shape
        /// SaveControlState can produce: a Pair is split, a string goes to the controller, and
        /// anything else is base state.
        /// </summary>
        protected override void LoadControlState(object state)
        {
            if (state == null)
            {
                return;
            }
            var pair = state as Pair;
            if (pair != null)
            {
                base.LoadControlState(pair.First);
                UcRepeaterView.ControlState = (string)pair.Second;
                return;
            }
            if (state is string)
            {
                UcRepeaterView.ControlState = (string)state;
                return;
            }
            base.LoadControlState(state);
        }

        #endregion

        #region Properties

        #region Interface Properties
        /// <summary>
        /// Each of these four properties delegates to UcRepeaterView and throws a
        /// NullReferenceException when it is not set.
        /// </summary>
        public string SortExpression
        {
            get
            {
                return UcRepeaterView.SortExpression;
            }
            set
            {
                UcRepeaterView.SortExpression = value;
            }
        }

        public string SortDirection
        {
            get
            {
                return UcRepeaterView.SortDirection;
            }
            set
            {
                UcRepeaterView.SortDirection = value;
            }
        }

        public string FilterExpressions
        {
            get
            {
                return UcRepeaterView.FilterExpressions;
            }
            set
            {
                UcRepeaterView.FilterExpressions = value;
            }
        }

        public string ControlState
        {
            get
            {
                return UcRepeaterView.ControlState;
            }
            set
            {
                UcRepeaterView.ControlState = value;
            }
        }

        #endregion

        #region Auto Properties

        public ObjectDataSource DcDataSource { get; set; }

        /// <summary>
        /// Must be assigned before OnInit runs, since the copying of settings there is skipped when
        /// it is null.
        /// </summary>
        public IRepeaterViewUc<TParent, TChild> UcRepeaterView { get; set; }

        public Repeater RepeaterControl { get; set; }

        #endregion

        #endregion
    }
}
