using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using FenviTec.Publisher.Data.Interfaces;
using Mono.Data.Sqlite;

namespace FenviTec.Publisher.Data.Managers
{
    /// <summary>
    /// Selects, inserts and updates the rows of the table or view named by TParent, whose
    /// columns are TChild's public properties. Every value goes to SQLite as a parameter; a
    /// failure sets Message.
    /// </summary>
    public class EmBase<TParent, TChild> : IEmBase<TParent, TChild>
        where TParent : IDataEntities<TChild>
        where TChild : IDataEntity, new()
    {
        public const string ConnectionStringName = "Publisher";
        public const string Descending = "Descending";

        // A filter is "Field op value" conditions joined by " and "; a value may be in quotes,
        // and an " and " inside quotes does not split it.
        private static readonly Regex AndPattern = new Regex(@"\s+and\s+(?=(?:[^']*'[^']*')*[^']*$)", RegexOptions.IgnoreCase);
        private static readonly Regex ConditionPattern = new Regex(@"^\s*(\w+)\s*(<>|<=|>=|=|<|>|(?<=\s)LIKE(?=\s))\s*(.*?)\s*$", RegexOptions.IgnoreCase);

        private readonly string _tableName = typeof(TParent).Name;
        private string _selectFrom = typeof(TParent).Name;
        private Type _selectRowType = typeof(TChild);

        public EmBase()
        {
            string parentName = typeof(TParent).Name;
            string childName = typeof(TChild).Name;
            IdFieldName = "ID";
            TextFieldNames = "Name";
            // The row type's own name plus ID, e.g. PeoplePerson gives PersonID.
            ForeignKeyFieldName = (childName.StartsWith(parentName) ? childName.Substring(parentName.Length) : childName) + IdFieldName;
            OrdinalFieldName = "Ordinal";
            OrdinalSortDirection = "Ascending";
        }

        public string Message { get; protected set; }
        public string IdFieldName { get; protected set; }
        /// <summary>
        /// The field, or comma-separated fields, shown as a dropdown's text.
        /// </summary>
        public string TextFieldNames { get; protected set; }
        public string KeyFieldName { get; protected set; }
        public string ForeignKeyFieldName { get; protected set; }
        public string OrdinalFieldName { get; protected set; }
        public string OrdinalSortDirection { get; protected set; }
        /// <summary>
        /// The filter that Select uses when it is given none.
        /// </summary>
        public string DefaultFilterExpressions { get; set; }

        /// <summary>
        /// Select reads the rows through this view, whose rows are rowType, so that the view's
        /// fields sort and filter them too; inserts and updates still go to the table.
        /// </summary>
        protected void SelectThrough(string viewName, Type rowType)
        {
            _selectFrom = viewName;
            _selectRowType = rowType;
        }

        private static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings[ConnectionStringName].ConnectionString; }
        }

        /// <summary>
        /// The rows that pass the filter, in the sort's order (by ID without one); an empty array
        /// when the filter or sort names a field that the rows lack or holds a bad value.
        /// </summary>
        public TChild[] Select(string SortExpression, string SortDirection, string FilterExpressions)
        {
            using (var command = new SqliteCommand())
            {
                var sql = new StringBuilder("SELECT * FROM \"" + _selectFrom + "\"");
                string filter = string.IsNullOrWhiteSpace(FilterExpressions) ? DefaultFilterExpressions : FilterExpressions;
                string sortField = string.IsNullOrEmpty(SortExpression) ? IdFieldName : SortExpression;
                if (!AddConditions(filter, command, sql) || GetColumn(_selectRowType, sortField, sortField) == null)
                {
                    return new TChild[0];
                }
                sql.AppendFormat(" ORDER BY \"{0}\" {1}", sortField, SortDirection == Descending ? "DESC" : "ASC");
                command.CommandText = sql.ToString();
                return Query(command);
            }
        }

        public TChild[] Select(int ID)
        {
            return Select(null, null, IdFieldName + "=" + ID);
        }

        public virtual TChild SelectChildById(int id)
        {
            return Select(id).FirstOrDefault();
        }

        /// <summary>
        /// The first row whose field holds the value, or null.
        /// </summary>
        protected TChild SelectChildBy(string field, string value)
        {
            return Select(null, null, field + "='" + value.Replace("'", "''") + "'").FirstOrDefault();
        }

        /// <summary>
        /// Returns the new row's ID, or 0 when it could not be stored.
        /// </summary>
        public int Insert(TChild item)
        {
            List<PropertyInfo> columns = typeof(TChild).GetProperties().Where(p => p.Name != IdFieldName).ToList();
            string sql = string.Format("INSERT INTO \"{0}\" (\"{1}\") VALUES (@{2}); SELECT last_insert_rowid();",
                _tableName, string.Join("\", \"", columns.Select(p => p.Name)), string.Join(", @", columns.Select(p => p.Name)));
            object id = Execute(sql, item, columns, true);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// Stores every field of the row. Returns its ID, or 0 when no row has that ID.
        /// </summary>
        public int Update(TChild item)
        {
            return Update(item, typeof(TChild).GetProperties().Where(p => p.Name != IdFieldName).ToList());
        }

        /// <summary>
        /// Stores the fields whose values differ between olditem and item. The names follow
        /// the data source's OldValuesParameterFormatString, "old{0}".
        /// </summary>
        public int Update(TChild olditem, TChild item)
        {
            return Update(item, typeof(TChild).GetProperties().Where(p => p.Name != IdFieldName && !Equals(p.GetValue(olditem, null), p.GetValue(item, null))).ToList());
        }

        public int GetNewRecordId()
        {
            using (var command = new SqliteCommand("SELECT IFNULL(MAX(\"" + IdFieldName + "\"), 0) + 1 FROM \"" + _tableName + "\""))
            {
                object id = Run(command, true);
                return id == null ? 0 : Convert.ToInt32(id);
            }
        }

        public List<TChild> Sort(IEnumerable<TChild> items, string sortExpression, string sortDirection)
        {
            PropertyInfo column = GetColumn(typeof(TChild), sortExpression, sortExpression);
            if (column == null)
            {
                return items.ToList();
            }
            IOrderedEnumerable<TChild> sorted = items.OrderBy(i => column.GetValue(i, null));
            return (sortDirection == Descending ? sorted.Reverse() : sorted).ToList();
        }

        private int Update(TChild item, List<PropertyInfo> columns)
        {
            if (columns.Count == 0)
            {
                return SelectChildById(item.ID) == null ? 0 : item.ID;
            }
            string sql = string.Format("UPDATE \"{0}\" SET {1} WHERE \"{2}\" = @{2}; SELECT changes();",
                _tableName, string.Join(", ", columns.Select(p => "\"" + p.Name + "\" = @" + p.Name)), IdFieldName);
            columns.Add(typeof(TChild).GetProperty(IdFieldName));
            object changes = Execute(sql, item, columns, true);
            if (changes == null)
            {
                return 0;
            }
            if (Convert.ToInt32(changes) == 0)
            {
                Message = string.Format("No {0} record has the ID {1}.", _tableName, item.ID);
                return 0;
            }
            return item.ID;
        }

        private PropertyInfo GetColumn(Type rowType, string name, string condition)
        {
            PropertyInfo column = rowType.GetProperty(name ?? string.Empty);
            if (column == null)
            {
                Message = string.Format("\"{0}\" names no field of {1}.", condition, _tableName);
            }
            return column;
        }

        /// <summary>
        /// Adds a WHERE clause with one parameter per condition, each value converted to its
        /// field's type. Returns false, with Message set, for a field that the rows lack or a bad value.
        /// </summary>
        private bool AddConditions(string filter, SqliteCommand command, StringBuilder sql)
        {
            if (string.IsNullOrWhiteSpace(filter))
            {
                return true;
            }
            string separator = " WHERE ";
            foreach (string condition in AndPattern.Split(filter.Trim()))
            {
                Match match = ConditionPattern.Match(condition);
                PropertyInfo column = GetColumn(_selectRowType, match.Success ? match.Groups[1].Value : null, condition);
                if (column == null)
                {
                    return false;
                }
                string op = match.Groups[2].Value.ToUpperInvariant();
                string text = match.Groups[3].Value;
                if (text.Length > 1 && text.StartsWith("'") && text.EndsWith("'"))
                {
                    text = text.Substring(1, text.Length - 2).Replace("''", "'");
                }
                object value;
                try
                {
                    value = op == "LIKE" || column.PropertyType == typeof(string) ? text : TypeDescriptor.GetConverter(column.PropertyType).ConvertFromString(null, CultureInfo.CurrentCulture, text);
                }
                catch (Exception)
                {
                    Message = string.Format("\"{0}\" is not a value of {1}.", text, column.Name);
                    return false;
                }
                string name = "@p" + command.Parameters.Count;
                sql.AppendFormat("{0}\"{1}\" {2} {3}", separator, column.Name, op, name);
                command.Parameters.AddWithValue(name, value);
                separator = " AND ";
            }
            return true;
        }

        private object Execute(string sql, TChild item, IEnumerable<PropertyInfo> columns, bool scalar)
        {
            using (var command = new SqliteCommand(sql))
            {
                foreach (PropertyInfo column in columns)
                {
                    command.Parameters.AddWithValue("@" + column.Name, column.GetValue(item, null) ?? DBNull.Value);
                }
                return Run(command, scalar);
            }
        }

        private TChild[] Query(SqliteCommand command)
        {
            var items = new List<TChild>();
            Run(command, false, reader =>
            {
                while (reader.Read())
                {
                    var item = new TChild();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        PropertyInfo column = typeof(TChild).GetProperty(reader.GetName(i));
                        if (column != null && !reader.IsDBNull(i))
                        {
                            column.SetValue(item, Convert.ChangeType(reader.GetValue(i), column.PropertyType, CultureInfo.InvariantCulture), null);
                        }
                    }
                    items.Add(item);
                }
            });
            return items.ToArray();
        }

        private object Run(SqliteCommand command, bool scalar, Action<SqliteDataReader> read = null)
        {
            try
            {
                using (var connection = new SqliteConnection(ConnectionString))
                {
                    connection.Open();
                    command.Connection = connection;
                    if (scalar)
                    {
                        return command.ExecuteScalar();
                    }
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        read(reader);
                    }
                    return null;
                }
            }
            catch (SqliteException e)
            {
                Message = e.Message;
                return null;
            }
        }
    }
}
