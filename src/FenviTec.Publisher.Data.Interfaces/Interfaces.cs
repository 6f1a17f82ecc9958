namespace FenviTec.Publisher.Data.Interfaces
{
    /// <summary>
    /// A row of a table or view, identified by ID.
    /// </summary>
    public interface IDataEntity
    {
        int ID { get; set; }
    }

    /// <summary>
    /// A table or view whose rows are TChild; its type name is the table's name.
    /// </summary>
    public interface IDataEntities<TChild> where TChild : IDataEntity
    {
    }

    public interface ITransactionHeadersTransactionHeader : IDataEntity
    {
        int OrgID { get; set; }
        int PersonID { get; set; }
        int DelOrgID { get; set; }
        int DelPersonID { get; set; }
    }

    public interface ITransactionHeaders<TChild> : IDataEntities<TChild> where TChild : ITransactionHeadersTransactionHeader
    {
    }

    /// <summary>
    /// An entity manager: selects, inserts and updates the rows of one table or view.
    /// </summary>
    public interface IEmBase<TParent, TChild>
        where TParent : IDataEntities<TChild>
        where TChild : IDataEntity
    {
        string Message { get; }
        string IdFieldName { get; }
        string TextFieldNames { get; }
        string KeyFieldName { get; }
        string ForeignKeyFieldName { get; }
        string OrdinalFieldName { get; }
        string OrdinalSortDirection { get; }
        string DefaultFilterExpressions { get; set; }
        TChild[] Select(string SortExpression, string SortDirection, string FilterExpressions);
        TChild SelectChildById(int id);
        int GetNewRecordId();
    }
}
