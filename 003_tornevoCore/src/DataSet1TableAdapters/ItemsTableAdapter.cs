/*
 * Moves rows between the Items table and a DataSet1.ItemsDataTable, either by filling the table or
 * by writing single rows from scalar arguments. The adapter, connection and command array come
 * from Configuration.conn and are built on first use, then kept in fields and reused by every
 * later call. Fill and GetData run the one SELECT in the command array. The Update overloads hand
 * rows to the adapter. Insert, scalar Update and Delete set the adapter's own change commands by
 * parameter position and run one statement each. The Connection and Transaction setters push their
 * value onto every command object.
 */
using tornevo.Core;
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace tornevo.Core.DataSet1TableAdapters
{
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public class ItemsTableAdapter : global::System.ComponentModel.Component
    {
        /// <summary>
        /// Built on the first read of Adapter by InitAdapter and reused afterwards. Its insert,
        /// update and delete commands are the same objects that the scalar Insert, Update and
        /// Delete methods fill by parameter position, so both paths share one set of commands.
        /// </summary>
        private global::System.Data.Common.DbDataAdapter _adapter;

        /// <summary>
        /// Holds the current connection. The Connection getter replaces it whenever it is null or
        /// in the Closed state, so a closed connection stored here is swapped for a new one on the
        /// next read of that property.
        /// </summary>
        private global::System.Data.Common.DbConnection _connection;

        /// <summary>
        /// The transaction last given to the Transaction setter. It is kept only so the getter can
        /// return it; the copies set on the command objects are what the statements run under.
        /// </summary>
        private global::System.Data.Common.DbTransaction _transaction;

        /// <summary>
        /// Built by InitCommandCollection with exactly one entry, the SELECT at index 0, which Fill
        /// and GetData install as the adapter's select command.
        /// </summary>
        private global::System.Data.Common.DbCommand[] _commandCollection;

        /// <summary>
        /// When true, Fill empties the target table before loading, so rows from an earlier fill
        /// are not kept next to the newly read ones.
        /// </summary>
        private bool _clearBeforeFill;

        /// <summary>
        /// Turns ClearBeforeFill on, so by default each Fill replaces the table's contents. No
        /// connection, adapter or command is created here; each is made on its first use through
        /// its property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public ItemsTableAdapter()
        {
            this.ClearBeforeFill = true;
        }
        /// <summary>
        /// Creates and configures the adapter through InitAdapter on first read and returns the
        /// same instance from then on. Code in this class goes through this property rather than
        /// the field, so the adapter and its three change commands exist before any of them is
        /// touched.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected internal global::System.Data.Common.DbDataAdapter Adapter
        {
            get
            {
                if ((this._adapter == null))
                {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }
        /// <summary>
        /// Reading returns the stored connection, but when it is null or its state is exactly
        /// Closed, InitConnection creates a new one first. Two reads separated by a close can
        /// therefore return different objects, while commands keep whichever connection they were
        /// given.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal global::System.Data.Common.DbConnection Connection
        {
            get
            {
                if (this._connection == null || this._connection.State == System.Data.ConnectionState.Closed)
                {
                    this.InitConnection();
                }
                return this._connection;
            }
            set
            {
                // The field is assigned before Adapter is read. Reading Adapter for the first time
                // runs InitAdapter, which takes its connection from this property, so a connection
                // that is not closed reaches the new commands straight away.
                this._connection = value;
                // The adapter's delete, insert and update commands are pointed at the new
                // connection. Reads and writes then use the same connection as the SELECT command
                // updated below.
                if ((this.Adapter.InsertCommand != null))
                {
                    this.Adapter.InsertCommand.Connection = value;
                }
                if ((this.Adapter.DeleteCommand != null))
                {
                    this.Adapter.DeleteCommand.Connection = value;
                }
                if ((this.Adapter.UpdateCommand != null))
                {
                    this.Adapter.UpdateCommand.Connection = value;
                }
                // Reading CommandCollection builds the SELECT command if it does not exist yet, so
                // that command is given the new connection as well. Slots that are null are
                // skipped.
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1))
                {
                    if ((this.CommandCollection[i] != null))
                    {
                        this.CommandCollection[i].Connection = value;
                    }
                }
            }
        }
        /// <summary>
        /// Setting a transaction, or null to clear it, copies the value onto the SELECT command and
        /// onto the adapter's delete, insert and update commands. Every statement this adapter runs
        /// afterwards uses that transaction. The getter only returns the stored value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal global::System.Data.Common.DbTransaction Transaction
        {
            get
            {
                return this._transaction;
            }
            set
            {
                this._transaction = value;
                // Reading CommandCollection and Adapter here builds them when needed, so the value
                // reaches commands created during this call as well as those that already existed.
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1))
                {
                    this.CommandCollection[i].Transaction = this._transaction;
                }
                if (((this.Adapter != null) && (this.Adapter.DeleteCommand != null)))
                {
                    this.Adapter.DeleteCommand.Transaction = this._transaction;
                }
                if (((this.Adapter != null) && (this.Adapter.InsertCommand != null)))
                {
                    this.Adapter.InsertCommand.Transaction = this._transaction;
                }
                if (((this.Adapter != null) && (this.Adapter.UpdateCommand != null)))
                {
                    this.Adapter.UpdateCommand.Transaction = this._transaction;
                }
            }
        }
        /// <summary>
        /// Creates the command array on its first read and returns the same array afterwards. A
        /// connection or transaction assigned to one of its commands therefore stays on that
        /// command for later Fill and GetData calls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected global::System.Data.Common.DbCommand[] CommandCollection
        {
            get
            {
                if ((this._commandCollection == null))
                {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }
        /// <summary>
        /// Only Fill consults this flag. GetData always loads into a new table, so the flag has no
        /// effect there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public bool ClearBeforeFill
        {
            get
            {
                return this._clearBeforeFill;
            }
            set
            {
                this._clearBeforeFill = value;
            }
        }
        /// <summary>
        /// Creates the adapter, its table mapping and its three change commands, each bound to the
        /// value of Connection at that moment. It runs once per instance, from the Adapter getter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitAdapter()
        {
            this._adapter = Configuration.conn.Db.DbDataAdapter();
            // Maps the result named "Table" to the Items table of the data set. All 21 column
            // mappings use the same name on both sides and match the columns listed in the SELECT
            // built by InitCommandCollection.
            global::System.Data.Common.DataTableMapping tableMapping = new global::System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "Items";
            tableMapping.ColumnMappings.Add("item_code", "item_code");
            tableMapping.ColumnMappings.Add("item_codename", "item_codename");
            tableMapping.ColumnMappings.Add("item_desc", "item_desc");
            tableMapping.ColumnMappings.Add("item_unitvalue", "item_unitvalue");
            tableMapping.ColumnMappings.Add("item_fpa", "item_fpa");
            tableMapping.ColumnMappings.Add("item_visible", "item_visible");
            tableMapping.ColumnMappings.Add("item_intcode", "item_intcode");
            tableMapping.ColumnMappings.Add("item_category_books", "item_category_books");
            tableMapping.ColumnMappings.Add("item_category_1", "item_category_1");
            tableMapping.ColumnMappings.Add("item_category_2", "item_category_2");
            tableMapping.ColumnMappings.Add("item_internal", "item_internal");
            tableMapping.ColumnMappings.Add("item_category_0", "item_category_0");
            tableMapping.ColumnMappings.Add("item_issales", "item_issales");
            tableMapping.ColumnMappings.Add("item_usedefaultfpa", "item_usedefaultfpa");
            tableMapping.ColumnMappings.Add("item_created", "item_created");
            tableMapping.ColumnMappings.Add("item_updated", "item_updated");
            tableMapping.ColumnMappings.Add("item_priority", "item_priority");
            tableMapping.ColumnMappings.Add("item_prefill", "item_prefill");
            tableMapping.ColumnMappings.Add("item_editdesc", "item_editdesc");
            tableMapping.ColumnMappings.Add("item_fpahard", "item_fpahard");
            tableMapping.ColumnMappings.Add("item_deductible", "item_deductible");
            this._adapter.TableMappings.Add(tableMapping);
            // The DELETE removes the stored row whose item_code equals @p1. @p1 is bound to the
            // Original version of item_code, so a row whose key was edited in memory is still
            // deleted under the key it was loaded with.
            this._adapter.DeleteCommand = Configuration.conn.Db.DbCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            this._adapter.DeleteCommand.CommandText = "DELETE FROM [Items] WHERE (([item_code] = @p1))";
            this._adapter.DeleteCommand.CommandType = System.Data.CommandType.Text;
            this._adapter.DeleteCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p1", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_code", System.Data.DataRowVersion.Original, null));
            // The INSERT names 20 columns and leaves item_code out, so no key value from the row
            // is sent. @p1 to @p20 follow the column order of that list.
            this._adapter.InsertCommand = Configuration.conn.Db.DbCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = "INSERT INTO [Items] ([item_codename], [item_desc], [item_unitvalue], [item_fpa], " +
                "[item_visible], [item_intcode], [item_category_books], [item_category_1], [item" +
                "_category_2], [item_internal], [item_category_0], [item_issales], [item_usedefau" +
                "ltfpa], [item_created], [item_updated], [item_priority], [item_prefill], [item_e" +
                "ditdesc], [item_fpahard], [item_deductible]) VALUES (@p1, @p2, @p3, @p4, @p5, @p" +
                "6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p" +
                "20)";
            this._adapter.InsertCommand.CommandType = System.Data.CommandType.Text;
            // The order of these Add calls matters. The scalar Insert method sets Parameters[0]
            // through Parameters[19] by index, so index n must remain the parameter for @p(n+1).
            // For example, Parameters[2] is @p3, the Decimal bound to item_unitvalue. Each
            // parameter reads the Current version of its source column.
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p1", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_codename", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p2", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_desc", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p3", System.Data.SqlDbType.Decimal, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_unitvalue", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p4", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_fpa", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p5", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_visible", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p6", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_intcode", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p7", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_category_books", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p8", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_category_1", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p9", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_category_2", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p10", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_internal", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p11", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_category_0", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p12", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_issales", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p13", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_usedefaultfpa", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p14", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_created", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p15", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_updated", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p16", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_priority", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p17", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_prefill", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p18", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_editdesc", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p19", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_fpahard", System.Data.DataRowVersion.Current, null));
            this._adapter.InsertCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p20", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_deductible", System.Data.DataRowVersion.Current, null));
            // The UPDATE sets the same 20 columns the INSERT writes, all from Current values. It
            // finds the stored row through @p21, so every non-key column of that row is
            // overwritten.
            this._adapter.UpdateCommand = Configuration.conn.Db.DbCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            this._adapter.UpdateCommand.CommandText = "UPDATE [Items] SET [item_codename] = @p1, [item_desc] = @p2, [item_unitvalue] = " +
                "@p3, [item_fpa] = @p4, [item_visible] = @p5, [item_intcode] = @p6, [item_category" +
                "_books] = @p7, [item_category_1] = @p8, [item_category_2] = @p9, [item_internal" +
                "] = @p10, [item_category_0] = @p11, [item_issales] = @p12, [item_usedefaultfpa] " +
                "= @p13, [item_created] = @p14, [item_updated] = @p15, [item_priority] = @p16, [i" +
                "tem_prefill] = @p17, [item_editdesc] = @p18, [item_fpahard] = @p19, [item_deduct" +
                "ible] = @p20 WHERE (([item_code] = @p21))";
            this._adapter.UpdateCommand.CommandType = System.Data.CommandType.Text;
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p1", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_codename", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p2", System.Data.SqlDbType.NText, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_desc", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p3", System.Data.SqlDbType.Decimal, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_unitvalue", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p4", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_fpa", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p5", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_visible", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p6", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_intcode", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p7", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_category_books", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p8", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_category_1", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p9", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_category_2", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p10", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_internal", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p11", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_category_0", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p12", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_issales", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p13", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_usedefaultfpa", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p14", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_created", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p15", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_updated", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p16", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_priority", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p17", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_prefill", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p18", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_editdesc", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p19", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_fpahard", System.Data.DataRowVersion.Current, null));
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p20", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_deductible", System.Data.DataRowVersion.Current, null));
            // @p21 is added last so it sits at index 20, the slot the scalar Update method fills
            // from its p21 argument. Using the Original version of item_code lets a row whose key
            // changed in memory still match its stored record.
            this._adapter.UpdateCommand.Parameters.Add(Configuration.conn.Db.DbParameter("@p21", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, true, ((byte)(0)), ((byte)(0)), "item_code", System.Data.DataRowVersion.Original, null));
        }
        /// <summary>
        /// Obtains a connection object from Configuration.conn. Only when that object is not
        /// already open does it assign a connection string from GetCS, so an open connection is
        /// returned with its existing string left as it is.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitConnection()
        {
            this._connection = Configuration.conn.Db.DbConnection(false);

            if (!(this._connection.State == ConnectionState.Open))
                this._connection.ConnectionString = Configuration.conn.GetCS(false, null);
        }
        /// <summary>
        /// Builds the one-element command array. Index 0 holds the SELECT of all 21 Items columns
        /// with no WHERE clause, so every stored row is read, under the same names that InitAdapter
        /// maps.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitCommandCollection()
        {
            this._commandCollection = new global::System.Data.Common.DbCommand[1];
            this._commandCollection[0] = Configuration.conn.Db.DbCommand();
            // Reading Connection here may create the connection, or replace the stored one if it
            // is in the Closed state.
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT [item_code], [item_codename], [item_desc], [item_unitvalue], [item_fpa], [" +
                "item_visible], [item_intcode], [item_category_books], [item_category_1], [item_c" +
                "ategory_2], [item_internal], [item_category_0], [item_issales], [item_usedefault" +
                "fpa], [item_created], [item_updated], [item_priority], [item_prefill], [item_edi" +
                "tdesc], [item_fpahard], [item_deductible] FROM [Items]";
            this._commandCollection[0].CommandType = System.Data.CommandType.Text;
        }
        /// <summary>
        /// Installs the SELECT at index 0 as the adapter's select command on every call, then loads
        /// the result into the caller's table and returns the value _Fill returns. With
        /// ClearBeforeFill set to false, the loaded rows are added to the rows already in the
        /// table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(DataSet1.ItemsDataTable dataTable)
        {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true))
            {
                // Clearing first keeps a second Fill from adding another copy of the rows loaded
                // by the first.
                dataTable.Clear();
            }
            int returnValue = this.Adapter._Fill(dataTable);
            return returnValue;
        }
        /// <summary>
        /// Runs the same SELECT as Fill, but loads into a new ItemsDataTable. ClearBeforeFill plays
        /// no part here, the caller receives only the rows the query returned, and the value from
        /// _Fill is not returned.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, true)]
        public virtual DataSet1.ItemsDataTable GetData()
        {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            DataSet1.ItemsDataTable dataTable = new DataSet1.ItemsDataTable();
            this.Adapter._Fill(dataTable);
            return dataTable;
        }
        /// <summary>
        /// Passes the whole table to the adapter, whose delete, insert and update commands were
        /// prepared in InitAdapter. It returns whatever _Update returns.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(DataSet1.ItemsDataTable dataTable)
        {
            return this.Adapter._Update(dataTable);
        }
        /// <summary>
        /// Writes the rows of the given DataSet1 under the table name "Items" and returns the value
        /// from _Update.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(DataSet1 dataSet)
        {
            return this.Adapter._Update(dataSet, "Items");
        }
        /// <summary>
        /// Wraps the single row in a one-element array, so it takes the same path as the array
        /// overload.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow dataRow)
        {
            return this.Adapter._Update(new global::System.Data.DataRow[] {
                        dataRow});
        }
        /// <summary>
        /// The command parameters take their values from the columns named in InitAdapter, so the
        /// rows passed here need those columns.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow[] dataRows)
        {
            return this.Adapter._Update(dataRows);
        }
        /// <summary>
        /// Deletes by key alone: p1 is the item_code to remove, and the result is whatever
        /// __ExecuteNonQuery reports. A key with no stored row makes the DELETE match nothing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Delete, true)]
        public virtual int Delete(int p1)
        {
            this.Adapter.DeleteCommand.Parameters[0].Value = ((int)(p1));
            // The state is captured before opening so the finally block can restore it. A
            // connection the caller left open stays open, and one this method opened from Closed
            // is closed again even if the statement throws.
            System.Data.ConnectionState previousConnectionState = Adapter.DeleteCommand.Connection.State;
            // ConnectionState is a flags enum, so the Open bit is tested with a mask rather than
            // an equality check.
            if (((Adapter.DeleteCommand.Connection.State & System.Data.ConnectionState.Open) 
                        != System.Data.ConnectionState.Open))
            {
                Adapter.DeleteCommand.Connection.Open();
            }
            try
            {
                int returnValue = Adapter.DeleteCommand.__ExecuteNonQuery();
                return returnValue;
            }
            finally
            {
                if ((previousConnectionState == System.Data.ConnectionState.Closed))
                {
                    Adapter.DeleteCommand.Connection.Close();
                }
            }
        }
        /// <summary>
        /// Writes one new Items row from 20 scalar values, with p1 to p20 placed in Parameters[0]
        /// to Parameters[19] in the column order of the INSERT. It uses the same command object the
        /// adapter uses for added rows, so the values remain on that command until the next call
        /// overwrites them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(string p1, string p2, System.Nullable<decimal> p3, System.Nullable<int> p4, bool p5, string p6, System.Nullable<int> p7, System.Nullable<int> p8, System.Nullable<int> p9, bool p10, int p11, bool p12, bool p13, System.Nullable<System.DateTime> p14, System.Nullable<System.DateTime> p15, int p16, System.Nullable<bool> p17, System.Nullable<bool> p18, System.Nullable<double> p19, bool p20)
        {
            // p1, p2 and p6 are the string columns and may not be null. The check throws before
            // any statement runs, but parameters set earlier in this method keep their new values.
            // For example, a null p6 leaves Parameters[0] to Parameters[4] already set.
            if ((p1 == null))
            {
                throw new global::System.ArgumentNullException("p1");
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[0].Value = ((string)(p1));
            }
            if ((p2 == null))
            {
                throw new global::System.ArgumentNullException("p2");
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[1].Value = ((string)(p2));
            }
            // A nullable argument with no value is sent as DBNull.Value. For example, p3 = null
            // stores NULL in item_unitvalue, while p3 = 12.50m is sent as that decimal.
            if ((p3.HasValue == true))
            {
                this.Adapter.InsertCommand.Parameters[2].Value = ((decimal)(p3.Value));
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            if ((p4.HasValue == true))
            {
                this.Adapter.InsertCommand.Parameters[3].Value = ((int)(p4.Value));
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            // Plain bool and int arguments such as p5, p10 to p13, p16 and p20 always carry a
            // value, so their columns are never written as NULL through this method.
            this.Adapter.InsertCommand.Parameters[4].Value = ((bool)(p5));
            if ((p6 == null))
            {
                throw new global::System.ArgumentNullException("p6");
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[5].Value = ((string)(p6));
            }
            if ((p7.HasValue == true))
            {
                this.Adapter.InsertCommand.Parameters[6].Value = ((int)(p7.Value));
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            if ((p8.HasValue == true))
            {
                this.Adapter.InsertCommand.Parameters[7].Value = ((int)(p8.Value));
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            if ((p9.HasValue == true))
            {
                this.Adapter.InsertCommand.Parameters[8].Value = ((int)(p9.Value));
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[9].Value = ((bool)(p10));
            this.Adapter.InsertCommand.Parameters[10].Value = ((int)(p11));
            this.Adapter.InsertCommand.Parameters[11].Value = ((bool)(p12));
            this.Adapter.InsertCommand.Parameters[12].Value = ((bool)(p13));
            if ((p14.HasValue == true))
            {
                this.Adapter.InsertCommand.Parameters[13].Value = ((System.DateTime)(p14.Value));
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            if ((p15.HasValue == true))
            {
                this.Adapter.InsertCommand.Parameters[14].Value = ((System.DateTime)(p15.Value));
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[15].Value = ((int)(p16));
            if ((p17.HasValue == true))
            {
                this.Adapter.InsertCommand.Parameters[16].Value = ((bool)(p17.Value));
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((p18.HasValue == true))
            {
                this.Adapter.InsertCommand.Parameters[17].Value = ((bool)(p18.Value));
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            if ((p19.HasValue == true))
            {
                // The double goes into the parameter declared as Float for item_fpahard in
                // InitAdapter.
                this.Adapter.InsertCommand.Parameters[18].Value = ((double)(p19.Value));
            }
            else
            {
                this.Adapter.InsertCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[19].Value = ((bool)(p20));
            // The check uses the insert command's own connection, the one InitAdapter or the
            // Connection setter gave it, not a fresh read of the Connection property.
            System.Data.ConnectionState previousConnectionState = Adapter.InsertCommand.Connection.State;
            if (((Adapter.InsertCommand.Connection.State & System.Data.ConnectionState.Open) 
                        != System.Data.ConnectionState.Open))
            {
                Adapter.InsertCommand.Connection.Open();
            }
            try
            {
                int returnValue = Adapter.InsertCommand.__ExecuteNonQuery();
                return returnValue;
            }
            finally
            {
                // The connection is closed only when this method opened it, so a connection the
                // caller opened beforehand, together with any transaction on it, stays usable
                // after the call.
                if ((previousConnectionState == System.Data.ConnectionState.Closed))
                {
                    Adapter.InsertCommand.Connection.Close();
                }
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(string p1, string p2, System.Nullable<decimal> p3, System.Nullable<int> p4, bool p5, string p6, System.Nullable<int> p7, System.Nullable<int> p8, System.Nullable<int> p9, bool p10, int p11, bool p12, bool p13, System.Nullable<System.DateTime> p14, System.Nullable<System.DateTime> p15, int p16, System.Nullable<bool> p17, System.Nullable<bool> p18, System.Nullable<double> p19, bool p20, int p21)
        {
            // Same null rule as in Insert for p1, p2 and p6: a null argument throws
            // ArgumentNullException, and no statement is sent to the database.
            if ((p1 == null))
            {
                throw new global::System.ArgumentNullException("p1");
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[0].Value = ((string)(p1));
            }
            if ((p2 == null))
            {
                throw new global::System.ArgumentNullException("p2");
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[1].Value = ((string)(p2));
            }
            if ((p3.HasValue == true))
            {
                this.Adapter.UpdateCommand.Parameters[2].Value = ((decimal)(p3.Value));
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            if ((p4.HasValue == true))
            {
                this.Adapter.UpdateCommand.Parameters[3].Value = ((int)(p4.Value));
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[4].Value = ((bool)(p5));
            if ((p6 == null))
            {
                throw new global::System.ArgumentNullException("p6");
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[5].Value = ((string)(p6));
            }
            if ((p7.HasValue == true))
            {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((int)(p7.Value));
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            if ((p8.HasValue == true))
            {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((int)(p8.Value));
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            if ((p9.HasValue == true))
            {
                this.Adapter.UpdateCommand.Parameters[8].Value = ((int)(p9.Value));
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[9].Value = ((bool)(p10));
            this.Adapter.UpdateCommand.Parameters[10].Value = ((int)(p11));
            this.Adapter.UpdateCommand.Parameters[11].Value = ((bool)(p12));
            this.Adapter.UpdateCommand.Parameters[12].Value = ((bool)(p13));
            // Because the SET clause always lists every column, a DateTime argument with no value
            // sets its column to NULL rather than leaving the stored value unchanged.
            if ((p14.HasValue == true))
            {
                this.Adapter.UpdateCommand.Parameters[13].Value = ((System.DateTime)(p14.Value));
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            if ((p15.HasValue == true))
            {
                this.Adapter.UpdateCommand.Parameters[14].Value = ((System.DateTime)(p15.Value));
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[15].Value = ((int)(p16));
            if ((p17.HasValue == true))
            {
                this.Adapter.UpdateCommand.Parameters[16].Value = ((bool)(p17.Value));
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((p18.HasValue == true))
            {
                this.Adapter.UpdateCommand.Parameters[17].Value = ((bool)(p18.Value));
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            if ((p19.HasValue == true))
            {
                this.Adapter.UpdateCommand.Parameters[18].Value = ((double)(p19.Value));
            }
            else
            {
                this.Adapter.UpdateCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[19].Value = ((bool)(p20));
            // The key is stored last. With an item_code that matches no row, the UPDATE changes
            // nothing, and this method raises no exception of its own for that case.
            this.Adapter.UpdateCommand.Parameters[20].Value = ((int)(p21));
            // Same open-if-needed, close-only-if-opened handling as Delete and Insert, applied
            // here to the update command's connection.
            System.Data.ConnectionState previousConnectionState = Adapter.UpdateCommand.Connection.State;
            if (((Adapter.UpdateCommand.Connection.State & System.Data.ConnectionState.Open) 
                        != System.Data.ConnectionState.Open))
            {
                Adapter.UpdateCommand.Connection.Open();
            }
            try
            {
                int returnValue = Adapter.UpdateCommand.__ExecuteNonQuery();
                return returnValue;
            }
            finally
            {
                if ((previousConnectionState == System.Data.ConnectionState.Closed))
                {
                    Adapter.UpdateCommand.Connection.Close();
                }
            }
        }
    }
}
#pragma warning restore 1591
