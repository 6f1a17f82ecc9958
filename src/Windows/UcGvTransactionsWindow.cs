/*
 * Binds the UcGvWindow base to Transactions and TransactionsTransaction without adding members or
 * setting Em.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcGvTransactionsWindow : UcGvWindow<Transactions, TransactionsTransaction>
    {
    }
}
