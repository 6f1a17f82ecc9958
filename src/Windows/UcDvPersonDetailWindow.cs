/*
 * Details view for a person record, backed by the people manager, that bounds the year field while
 * the record is being edited.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    using System;
    using System.Web.UI.WebControls;
    using Data.Entities;
    using Publisher.Data.Managers;

    public class UcDvPersonDetailWindow : UcDvWindow<People, PeoplePerson>
    {
        #region Event Handlers

        public override void OnInit(object sender, EventArgs e)
        {
            // The manager is assigned before the base handler runs, so it is already in place
            // during the base initialisation.
            Em = new EmPeople();
            base.OnInit(sender, e);
        }


        protected override void DvControlItemCreated(object sender, EventArgs e)
        {
            base.DvControlItemCreated(sender, e);
            // The bounds are recomputed each time an item is created, so they run from 100 years
            // before the current year up to the current year. The error message quotes the same
            // two numbers.
            if (DvControl.CurrentMode == DetailsViewMode.Edit)
            {
                if (YearRanVal != null)
                {
                    int year = DateTime.Now.Year;
                    YearRanVal.MinimumValue = (DateTime.Now.Year-100).ToString();
                    YearRanVal.MaximumValue = year.ToString();
                    YearRanVal.ErrorMessage = string.Format("Please enter a value between {0} and {1}",
                                                            YearRanVal.MinimumValue, YearRanVal.MaximumValue);
                }
            }
        }

        #endregion

        #region Properties

        public DropDownList TitleField { get; set; }

        public RangeValidator YearRanVal { get; set; }

        #endregion
    }
}
