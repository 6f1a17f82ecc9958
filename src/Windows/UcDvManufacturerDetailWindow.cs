/*
 * Details window for manufacturers. OnInit assigns an EmManufacturers manager to Em before calling
 * the base OnInit, so Em is already set when base initialization runs.
 */
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;


namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcDvManufacturerDetailWindow : UcDvWindow<Manufacturers, ManufacturersManufacturer>
    {
        public override void OnInit(object sender, System.EventArgs e)
        {
            Em = new EmManufacturers();
            base.OnInit(sender, e);
        }
    }
}
