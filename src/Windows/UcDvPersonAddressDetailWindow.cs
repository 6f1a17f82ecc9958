/*
 * Detail window for a person's address that binds the generic detail base to People entities by
 * installing an EmPeople manager before base initialisation.
 */
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.Windows
{
	public class UcDvPersonAddressDetailWindow : UcDvWindow<People, PeoplePerson>
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnInit(object sender, System.EventArgs e)
		{
			Em = new EmPeople();
			
			base.OnInit(sender, e);
		}
	}
}
