// Stand-in: a plain button in place of the payment provider's button. Payment is not rebuilt:
// clicking it posts back its command and nothing is bought or charged.
using System.Web.UI.WebControls;

namespace FenviTec.Common.Web.UI.WebControls
{
    public class PayPalButton : Button
    {
    }
}
