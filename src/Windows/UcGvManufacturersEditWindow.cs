/*
 * Binds the UcGvWindow base to Manufacturers and ManufacturersManufacturer, assigning a new
 * EmManufacturers to Em in OnInit before the base OnInit runs.
 */
using System;

using System.Web.UI;
using System.Web.UI.WebControls;

using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcGvManufacturersEditWindow : UcGvWindow<Manufacturers, ManufacturersManufacturer>
    {
        public override void OnInit(Object sender, EventArgs e)
        {
            Em = new EmManufacturers();

            base.OnInit(sender, e);
        }
    }
}
