/*
 * Details view for a transaction header together with its transactions. The constructor sets the
 * header manager as Em and the transaction manager as GvType.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    using FenviTec.Publisher.Data.Entities;
    using Publisher.Data.Managers;

    public class UcDvTransactionHeaderDetailWindow : UcDvTransactionHeaderDetailWindowBase<TransactionHeaders, TransactionHeadersTransactionHeader, Transactions, TransactionsTransaction>
    {
        #region Constructors

        public UcDvTransactionHeaderDetailWindow()
        {
            Em = new EmTransactionHeaders();
            GvType = new EmTransactions();
        }

        #endregion
    }
}
