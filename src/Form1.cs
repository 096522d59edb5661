/*
 * Generates source files for a three-layer project (Model, DAL, BLL, a shared SqlHelper and, if
 * wanted, App.config) from SQL Server schema metadata. The connect button lists table names from
 * INFORMATION_SCHEMA.TABLES in the checked list. The generate button then walks the checked
 * tables, reads each table's rows from INFORMATION_SCHEMA.COLUMNS, builds C# text with
 * StringBuilder and writes it into BLL, DAL and Model subfolders of the chosen folder. The
 * connection string text box is the state that every step shares: each query opens a new
 * connection from it, and App.config copies it. Model properties and DAL casts both take their
 * types from the same mapping plus ToNullableWhereAllowed, so the generated layers agree with each
 * other.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Model代码生成器
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 
        /// 连接字符串公共变量
        /// 
        /// </summary>
        public string SqlString
        {
            // Write-only: there is no getter, and the value goes straight into the text box, so
            // the next ExecuteDataTable call connects with it.
            set { txtConnStr.Text = value; }
        }
        public Form1()
        {
            // Creates the controls and wires the button click handlers, so it must run before any
            // control field is touched.
            InitializeComponent();
        }

        /// <summary>
        /// 
        /// 文本框输入验证
        /// 
        /// </summary>
        private void IsTxtnamespaceEmpty()
        {
            if (string.IsNullOrEmpty(txtNamespace.Text) || string.IsNullOrEmpty(txtFolderPath.Text))
            {
                MessageBox.Show("命名空间和存储路径不能为空！");
            }
        }

        /// <summary>
        /// 
        /// 连接数据库按钮
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            //查询所有数据库表
            string sql = "SELECT * FROM INFORMATION_SCHEMA.TABLES";
            // The query does not filter on TABLE_TYPE, so views are listed along with base tables.
            // On a failed connection this gets an empty table back, and the loop below adds
            // nothing.
            DataTable dt = this.ExecuteDataTable(sql);//调用查询数据表方法
            // Clearing first means a second connect replaces the list instead of appending
            // duplicates, and it drops any check marks already set.
            this.clbTables.Items.Clear();
            //遍历所有数据表，并插入到列表中
            foreach (DataRow row in dt.Rows)
            {
                // Only the bare name is kept and the schema name is dropped, so two tables with
                // the same name in different schemas show up as two equal entries. All generated
                // code uses this unqualified name.
                string tableName = (string)row["TABLE_NAME"];
                this.clbTables.Items.Add(tableName);
            }
        }

        /// <summary>
        /// 
        /// 方法，查询SQLServer数据库表
        /// 
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public DataTable ExecuteDataTable(string cmdText, params SqlParameter[] parameters)
        {
            // The connection string is read from the text box on every call, and using closes the
            // connection whether the method returns normally or through the catch.
            using (SqlConnection conn = new SqlConnection(this.txtConnStr.Text))
            {
                try
                {
                    // Every call opens its own connection. CreateDAL calls this three times per
                    // table, so it makes three separate round trips for each one.
                    conn.Open();
                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = cmdText;
                        // With no parameters passed, params gives an empty array and AddRange adds
                        // nothing. Callers build a new SqlParameter for each call, because a
                        // parameter can belong to only one command's collection.
                        cmd.Parameters.AddRange(parameters);
                        DataTable dt = new DataTable();
                        // The connection is already open, so Fill leaves it open, and the using
                        // above then closes it.
                        SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                        adapter.Fill(dt);
                        return dt;
                    }
                }
                catch//防止连接数据库报错
                {
                    // Any exception from opening, querying or filling ends up here. The message
                    // box appears once per failed call, so a bad connection string during
                    // CreateDAL can show it three times for one table.
                    MessageBox.Show("暂时无法连接数据库，请检查数据库连接字符串是否正确！");
                    // The empty table has no columns and no rows, so callers loop zero times
                    // instead of failing on a missing column.
                    return new DataTable();
                }
            }
        }

        /// <summary>
        /// 
        /// 方法，转数据库类型为Model属性类型
        /// 
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private static string ToNetType(string dataType)
        {
            // The keys are the lowercase DATA_TYPE strings that INFORMATION_SCHEMA.COLUMNS
            // reports. For example, "nvarchar" gives string and "bit" gives bool, while an
            // unlisted type such as "bigint" or "float" falls through to object.
            switch (dataType)
            {
                case "int":
                    return "int";
                case "nvarchar":
                case "varchar":
                case "nchar":
                case "char":
                case "ntext":
                    return "string";
                case "bit":
                    return "bool";
                case "datetime":
                    return "DateTime";
                case "uniqueidentifier":
                    return "Guid";
                case "money":
                    return "decimal";
                default:
                    // Because object is a reference type, ToNullableWhereAllowed leaves it as it
                    // is, and the generated property can hold whatever value the row contains.
                    return "object";
            }
        }

        /// <summary>
        /// 
        /// 方法，转数据库类型为程序类型
        /// 
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private static string ToSystemType(string dataType)
        {
            // This mapping is the same as ToNetType. ToModel assigns
            // (type)SqlHelper.FromDbValue(row[col]) to a property typed by ToNetType, so if the two
            // tables differ the generated DAL will not compile.
            switch (dataType)
            {
                case "int":
                    return "int";
                case "nvarchar":
                case "varchar":
                case "nchar":
                case "char":
                case "ntext":
                    return "string";
                case "bit":
                    return "bool";
                case "datetime":
                    return "DateTime";
                case "uniqueidentifier":
                    return "Guid";
                case "money":
                    return "decimal";
                default:
                    return "object";
            }
        }

        /// <summary>
        /// 
        /// 方法，允许NULL的列使用可空类型
        /// 
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="column">A row of INFORMATION_SCHEMA.COLUMNS.</param>
        /// <returns></returns>
        private static string ToNullableWhereAllowed(string typeName, DataRow column)
        {
            // A value type of a column that allows NULL becomes nullable, such as int? or DateTime?.
            // CreateModel and ToModel both use this, so the property and its cast stay the same type.
            if ((string)column["IS_NULLABLE"] == "YES" && typeName != "string" && typeName != "object")
            {
                // Example: an int column with IS_NULLABLE "YES" gives "int?", and a "datetime"
                // column gives "DateTime?". A "NO" column, or a mapped string or object, returns
                // unchanged on the next line.
                return typeName + "?";
            }
            return typeName;
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 
        /// 选择文件夹按钮（用于生成文件路径）
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChooseFloder_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked. After Cancel, SelectedPath still holds its earlier
            // value, so the path box keeps the previous folder, or stays empty on first use.
            folderBrowserDialog1.ShowDialog();
            this.txtFolderPath.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// 
        /// BLL方法
        /// 
        /// </summary>
        private void CreateBLL()
        {
            // Writes one BLL class per checked table. Each method only forwards to the matching
            // DAL class, so the BLL files compile only alongside the DAL and Model files produced
            // for the same namespace.
            this.textBox1.Text += "正在生成BLL层...\r\n";
            //打开列表中被选中的数据表
            foreach (string tableName in clbTables.CheckedItems)
            {
                //sql命令，获取字段
                string sql = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tablename";
                DataTable dt = this.ExecuteDataTable(sql,
                    new SqlParameter("@tablename", tableName));
                //生成BLL代码
                this.textBox1.Text += "正在生成" + tableName + "BLL.cs...\r\n";
                // Example: for table User and namespace Shop, this builds class UserBLL in
                // Shop.BLL, whose AddNew calls new UserDAL().AddNew(model) and returns the new
                // identity value.
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.AppendLine("using System.Collections.Generic;");
                strBuilder.AppendLine("using System.Text;");
                strBuilder.AppendLine("using " + this.txtNamespace.Text + ".Model;");
                strBuilder.AppendLine("using " + this.txtNamespace.Text + ".DAL;");
                strBuilder.AppendLine("");
                strBuilder.AppendLine("namespace " + this.txtNamespace.Text + ".BLL");
                strBuilder.AppendLine("{");
                // The class is partial and has no access modifier, so it is internal, and other
                // files in the generated project can add members to the same class.
                strBuilder.AppendLine("\tpartial class " + tableName + "BLL");
                strBuilder.AppendLine("\t{");
                strBuilder.AppendLine("\t\tpublic int AddNew(" + tableName + " model)");
                strBuilder.AppendLine("\t\t{");
                strBuilder.AppendLine("\t\t\treturn new " + tableName + "DAL().AddNew(model);");
                strBuilder.AppendLine("\t\t}");
                strBuilder.AppendLine("");
                // Delete and Get take an int id because the DAL binds this value to the table's
                // first column, which it treats as the key.
                strBuilder.AppendLine("\t\tpublic bool Delete(int id)");
                strBuilder.AppendLine("\t\t{");
                strBuilder.AppendLine("\t\t\treturn new " + tableName + "DAL().Delete(id);");
                strBuilder.AppendLine("\t\t}");
                strBuilder.AppendLine("");
                strBuilder.AppendLine("\t\tpublic bool Update(" + tableName + " model)");
                strBuilder.AppendLine("\t\t{");
                strBuilder.AppendLine("\t\t\treturn new " + tableName + "DAL().Update(model);");
                strBuilder.AppendLine("\t\t}");
                strBuilder.AppendLine("");
                strBuilder.AppendLine("\t\tpublic " + tableName + " Get(int id)");
                strBuilder.AppendLine("\t\t{");
                strBuilder.AppendLine("\t\t\treturn new " + tableName + "DAL().Get(id);");
                strBuilder.AppendLine("\t\t}");
                strBuilder.AppendLine("");
                strBuilder.AppendLine("\t\tpublic IEnumerable<" + tableName + "> ListAll()");
                strBuilder.AppendLine("\t\t{");
                strBuilder.AppendLine("\t\t\treturn new " + tableName + "DAL().ListAll();");
                strBuilder.AppendLine("\t\t}");
                strBuilder.AppendLine("\t}");
                strBuilder.AppendLine("}");
                //创建文件夹，并将代码存入其中
                Directory.CreateDirectory(this.txtFolderPath.Text + "\\BLL\\");
                File.WriteAllText(this.txtFolderPath.Text + "\\BLL\\" + tableName + "BLL.cs", strBuilder.ToString());
                this.textBox1.Text += tableName + "BLL.cs 生成完毕！\r\n";
            }
            this.textBox1.Text += "BLL层生成完毕！\r\n";
        }

        /// <summary>
        /// 
        /// DAL方法
        /// 
        /// </summary>
        private void CreateDAL()
        {
            // Each table needs three column lists: the non-key columns for INSERT and UPDATE SET,
            // the first column as the key, and all columns for the UPDATE parameters and ToModel.
            this.textBox1.Text += "正在生成DAL层...\r\n";
            //打开列表中被选中的数据表
            foreach (string tableName in clbTables.CheckedItems)
            {
                //sql命令，获取字段
                string sql = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tablename AND ORDINAL_POSITION <> 1";
                // This list leaves out the primary key column (ORDINAL_POSITION 1, as below), so the
                // generated INSERT column list and UPDATE SET clause never write it.
                DataTable dt = this.ExecuteDataTable(sql,
                    new SqlParameter("@tablename", tableName));
                //sql命令，获取主键
                string sql2 = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tablename AND ORDINAL_POSITION = 1";
                // The key is whichever column sits at ordinal position 1. No primary key
                // constraint is looked up, so a table whose first column is not its key still gets
                // WHERE clauses on that column.
                DataTable dt2 = this.ExecuteDataTable(sql2,
                    new SqlParameter("@tablename", tableName));
                //sql命令，获取字段
                string sql3 = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tablename";
                // Full column list, including the key. It supplies both the UPDATE parameters and
                // the ToModel assignments.
                DataTable dt3 = this.ExecuteDataTable(sql3,
                    new SqlParameter("@tablename", tableName));
                //生成DAL代码
                this.textBox1.Text += "正在生成" + tableName + "DAL.cs...\r\n";
                //获取字段名
                string[] ColumnNameArray = new string[dt.Rows.Count];
                // Example for a table User(ID, Name, Age): ColumnNameArray holds Name and Age,
                // AllColumnNameArray holds ID, Name and Age, and the key name is ID.
                string[] AllColumnNameArray = new string[dt3.Rows.Count];
                //主键名称
                // No key column came back, because the query failed or the table is gone: skip it.
                if (dt2.Rows.Count == 0)
                {
                    // A skipped table gets no DAL file and no finished message, but the loop goes
                    // on to the next table, and SqlHelper is still written after the loop.
                    continue;
                }
                string PrimaryKeyName = (string)dt2.Rows[0]["COLUMN_NAME"];
                //遍历所有字段，将其存入数组中
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    string columnName = (string)row["COLUMN_NAME"];
                    ColumnNameArray[i] = columnName;
                }
                //遍历所有字段，将其存入数组中
                for (int i = 0; i < dt3.Rows.Count; i++)
                {
                    DataRow row = dt3.Rows[i];
                    string columnName = (string)row["COLUMN_NAME"];
                    AllColumnNameArray[i] = columnName;
                }
                //新建带参数的字段数组
                var ColumnNameParametersArray = new string[dt.Rows.Count];
                for (int i = 0; i < ColumnNameParametersArray.Length; i++)
                {
                    // Builds parameter names that line up one-to-one with ColumnNameArray. For
                    // example, Name and Age become @Name and @Age.
                    ColumnNameParametersArray[i] = "@" + ColumnNameArray[i];
                }
                //拼接代码
                var strBuilder = new StringBuilder();
                strBuilder.AppendLine("using System;");
                strBuilder.AppendLine("using System.Collections.Generic;");
                strBuilder.AppendLine("using System.Linq;");
                strBuilder.AppendLine("using System.Text;");
                strBuilder.AppendLine("using System.Data;");
                strBuilder.AppendLine("using System.Data.SqlClient;");
                strBuilder.AppendLine("using " + this.txtNamespace.Text + ".Model;");
                strBuilder.AppendLine("");
                strBuilder.AppendLine("namespace " + this.txtNamespace.Text + ".DAL");
                strBuilder.AppendLine("{");
                strBuilder.AppendLine("\tpartial class " + tableName + "DAL");
                strBuilder.AppendLine("\t{");
                strBuilder.AppendLine("\t\tpublic int AddNew(" + tableName + " model)");
                strBuilder.AppendLine("\t\t{");
                // Example for User(ID, Name, Age): the generated call runs "INSERT INTO
                // User(Name,Age) VALUES (@Name,@Age);SELECT @@identity". The INSERT returns no
                // result set, so ExecuteScalar returns the value of the trailing SELECT.
                strBuilder.AppendLine("\t\t\tobject obj = SqlHelper.ExecuteScalar(");
                //遍历生成带参数的字段
                strBuilder.AppendLine("\t\t\t\t\"INSERT INTO " + tableName
                    + "(" + string.Join(",", ColumnNameArray)
                    + ") VALUES (" + string.Join(",", ColumnNameParametersArray)
                    + ");SELECT @@identity\"");
                // Each parameter line starts with a comma, so the first one follows straight after
                // the SQL string argument without needing a special case.
                foreach (string columnName in ColumnNameArray)
                {
                    string parameterName = "@" + columnName;
                    // Each parameter takes its value from the model property of the same name, null
                    // as DBNull, so the Model class must have a property for every column.
                    strBuilder.AppendLine("\t\t\t\t,new SqlParameter(\"" + parameterName + "\", SqlHelper.ToDbValue(model." + columnName + "))");
                }
                strBuilder.AppendLine("\t\t\t);");
                // @@identity comes back as a numeric value boxed as decimal, and Convert.ToInt32
                // turns it into the int that AddNew returns.
                strBuilder.AppendLine("\t\t\treturn Convert.ToInt32(obj);");
                strBuilder.AppendLine("\t\t}");

                strBuilder.AppendLine("");
                strBuilder.AppendLine("\t\tpublic bool Delete(int id)");
                strBuilder.AppendLine("\t\t{");
                // The WHERE clause names the first-ordinal column but binds it through a fixed @id
                // parameter. The method returns true when at least one row was deleted.
                strBuilder.AppendLine("\t\t\tint rows = SqlHelper.ExecuteNonQuery(\"DELETE FROM " + tableName + " WHERE " + PrimaryKeyName + " = @id\", new SqlParameter(\"@id\", id));");
                strBuilder.AppendLine("\t\t\treturn rows > 0;");
                strBuilder.AppendLine("\t\t}");

                strBuilder.AppendLine("");
                //为更新方法遍历生成带参数的字段
                string[] updateColumnsArray = new string[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    string columnName = (string)row["COLUMN_NAME"];
                    // Example: Name and Age give "Name=@Name" and "Age=@Age", which are joined
                    // with commas into the SET clause. The key is never assigned.
                    updateColumnsArray[i] = columnName + "=@" + columnName;
                }
                strBuilder.AppendLine("\t\tpublic bool Update(" + tableName + " model)");
                strBuilder.AppendLine("\t\t{");
                // For User this gives "UPDATE User SET Name=@Name,Age=@Age WHERE ID=@ID", so the
                // key takes part only in the WHERE clause.
                strBuilder.AppendLine("\t\t\tstring sql = \"UPDATE " + tableName + " SET " + string.Join(",", updateColumnsArray) + " WHERE " + PrimaryKeyName + "=@" + PrimaryKeyName + "\";");
                strBuilder.AppendLine("\t\t\tint rows = SqlHelper.ExecuteNonQuery(sql");

                // This loop goes over all columns rather than only the non-key ones, so it also
                // supplies @ID from model.ID, which the WHERE clause above needs.
                foreach (string columnName in AllColumnNameArray)
                {
                    strBuilder.AppendLine("\t\t\t\t, new SqlParameter(\"@" + columnName + "\", SqlHelper.ToDbValue(model." + columnName + "))");
                }
                strBuilder.AppendLine("\t\t\t);");
                strBuilder.AppendLine("\t\t\treturn rows > 0;");
                strBuilder.AppendLine("\t\t}");

                strBuilder.AppendLine("");
                strBuilder.AppendLine("\t\tpublic " + tableName + " Get(int id)");
                strBuilder.AppendLine("\t\t{");
                // Here the parameter is named after the key, such as @ID, and takes the method's
                // id argument, matching the WHERE clause in the same string.
                strBuilder.AppendLine("\t\t\tDataTable dt = SqlHelper.ExecuteDataTable(\"SELECT * FROM " + tableName + " WHERE " + PrimaryKeyName + "=@" + PrimaryKeyName + "\", new SqlParameter(\"@" + PrimaryKeyName + "\", id));");
                // More than one row for a key value makes the generated Get throw, and no row
                // makes it return null. Only exactly one row is turned into a model.
                strBuilder.AppendLine("\t\t\tif (dt.Rows.Count > 1)");
                strBuilder.AppendLine("\t\t\t{");
                strBuilder.AppendLine("\t\t\t\tthrow new Exception(\"more than 1 row was found\");");
                strBuilder.AppendLine("\t\t\t}");
                strBuilder.AppendLine("\t\t\tif (dt.Rows.Count <= 0)");
                strBuilder.AppendLine("\t\t\t{");
                strBuilder.AppendLine("\t\t\t\treturn null;");
                strBuilder.AppendLine("\t\t\t}");
                strBuilder.AppendLine("\t\t\tDataRow row = dt.Rows[0];");
                strBuilder.AppendLine("\t\t\t" + tableName + " model = ToModel(row);");
                strBuilder.AppendLine("\t\t\treturn model;");
                strBuilder.AppendLine("\t\t}");
                strBuilder.AppendLine("");
                // ToModel is shared by Get and ListAll, so both read rows the same way. It runs
                // over the full column list, so every Model property is filled.
                strBuilder.AppendLine("\t\tprivate static " + tableName + " ToModel(DataRow row)");
                strBuilder.AppendLine("\t\t{");
                strBuilder.AppendLine("\t\t\t" + tableName + " model = new " + tableName + "();");
                //遍历所有字段，并将其取出
                foreach (DataRow row in dt3.Rows)
                {
                    string columnName = (string)row["COLUMN_NAME"];
                    string systemType = ToSystemType((string)row["DATA_TYPE"]);
                    // Read as the same nullable type that CreateModel gives the property.
                    systemType = ToNullableWhereAllowed(systemType, row);
                    // Example: a nullable int Age gives "model.Age =
                    // (int?)SqlHelper.FromDbValue(row["Age"]);". FromDbValue turns DBNull into
                    // null, and the int? cast unboxes either the stored int or that null.
                    strBuilder.AppendLine("\t\t\tmodel." + columnName + " = (" + systemType + ")SqlHelper.FromDbValue(row[\"" + columnName + "\"]);");
                }
                strBuilder.AppendLine("\t\t\treturn model;");
                strBuilder.AppendLine("\t\t}");
                strBuilder.AppendLine("");
                strBuilder.AppendLine("\t\tpublic IEnumerable<" + tableName + "> ListAll()");
                strBuilder.AppendLine("\t\t{");
                strBuilder.AppendLine("\t\t\tList<" + tableName + "> list = new List<" + tableName + ">();");
                // Runs SELECT * with no filter, so every row of the table is loaded into memory
                // before it is turned into models.
                strBuilder.AppendLine("\t\t\tDataTable dt = SqlHelper.ExecuteDataTable(\"SELECT * FROM " + tableName + "\");");
                strBuilder.AppendLine("\t\t\tforeach (DataRow row in dt.Rows)");
                strBuilder.AppendLine("\t\t\t{");
                strBuilder.AppendLine("\t\t\t\tlist.Add(ToModel(row));");
                strBuilder.AppendLine("\t\t\t}");
                strBuilder.AppendLine("\t\t\treturn list;");
                strBuilder.AppendLine("\t\t}");
                strBuilder.AppendLine("\t}");
                strBuilder.AppendLine("}");

                //创建文件夹，并将代码存入其中
                Directory.CreateDirectory(this.txtFolderPath.Text + "\\DAL\\");
                File.WriteAllText(this.txtFolderPath.Text + "\\DAL\\" + tableName + "DAL.cs", strBuilder.ToString());
                this.textBox1.Text += tableName + "DAL.cs 生成完毕！\r\n";
            }
            //生成SqlHelper.cs
            this.textBox1.Text += "正在生成SqlHelper.cs...\r\n";
            // SqlHelper is written once, after the loop. Every generated DAL class calls its
            // static methods, and it lives in the same .DAL namespace.
            StringBuilder strBuilderSqlHelper = new StringBuilder();
            strBuilderSqlHelper.AppendLine("using System;");
            strBuilderSqlHelper.AppendLine("using System.Collections.Generic;");
            strBuilderSqlHelper.AppendLine("using System.Linq;");
            strBuilderSqlHelper.AppendLine("using System.Text;");
            strBuilderSqlHelper.AppendLine("using System.Data;");
            strBuilderSqlHelper.AppendLine("using System.Data.SqlClient;");
            strBuilderSqlHelper.AppendLine("using System.Configuration;");
            strBuilderSqlHelper.AppendLine("");
            strBuilderSqlHelper.AppendLine("namespace " + this.txtNamespace.Text + ".DAL");
            strBuilderSqlHelper.AppendLine("{");
            strBuilderSqlHelper.AppendLine("\tpartial class SqlHelper");
            strBuilderSqlHelper.AppendLine("\t{");
            // The generated code reads the connection entry named "conStr", which is the name
            // CreateAppConfig writes. The value is read once, when SqlHelper is first used.
            strBuilderSqlHelper.AppendLine("\t\tpublic static readonly string connstr = ConfigurationManager.ConnectionStrings[\"conStr\"].ConnectionString;");
            strBuilderSqlHelper.AppendLine("");
            strBuilderSqlHelper.AppendLine("\t\tpublic static int ExecuteNonQuery(string cmdText, params SqlParameter[] parameters)");
            strBuilderSqlHelper.AppendLine("\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\tusing (SqlConnection conn = new SqlConnection(connstr))");
            strBuilderSqlHelper.AppendLine("\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\tconn.Open();");
            strBuilderSqlHelper.AppendLine("\t\t\t\tusing (SqlCommand cmd = conn.CreateCommand())");
            strBuilderSqlHelper.AppendLine("\t\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\tcmd.CommandText = cmdText;");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\tcmd.Parameters.AddRange(parameters);");
            // The three Execute helpers each open and close their own connection per call, just
            // like this form's ExecuteDataTable, but they do not catch errors.
            strBuilderSqlHelper.AppendLine("\t\t\t\t\treturn cmd.ExecuteNonQuery();");
            strBuilderSqlHelper.AppendLine("\t\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t}");
            strBuilderSqlHelper.AppendLine("");
            strBuilderSqlHelper.AppendLine("\t\tpublic static object ExecuteScalar(string cmdText, params SqlParameter[] parameters)");
            strBuilderSqlHelper.AppendLine("\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\tusing (SqlConnection conn = new SqlConnection(connstr))");
            strBuilderSqlHelper.AppendLine("\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\tconn.Open();");
            strBuilderSqlHelper.AppendLine("\t\t\t\tusing (SqlCommand cmd = conn.CreateCommand())");
            strBuilderSqlHelper.AppendLine("\t\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\tcmd.CommandText = cmdText;");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\tcmd.Parameters.AddRange(parameters);");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\treturn cmd.ExecuteScalar();");
            strBuilderSqlHelper.AppendLine("\t\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t}");
            strBuilderSqlHelper.AppendLine("");
            strBuilderSqlHelper.AppendLine("\t\tpublic static DataTable ExecuteDataTable(string cmdText, params SqlParameter[] parameters)");
            strBuilderSqlHelper.AppendLine("\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\tusing (SqlConnection conn = new SqlConnection(connstr))");
            strBuilderSqlHelper.AppendLine("\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\tconn.Open();");
            strBuilderSqlHelper.AppendLine("\t\t\t\tusing (SqlCommand cmd = conn.CreateCommand())");
            strBuilderSqlHelper.AppendLine("\t\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\tcmd.CommandText = cmdText;");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\tcmd.Parameters.AddRange(parameters);");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\tusing (SqlDataAdapter adapter = new SqlDataAdapter(cmd))");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\t\tDataTable dt = new DataTable();");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\t\tadapter.Fill(dt);");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\t\treturn dt;");
            strBuilderSqlHelper.AppendLine("\t\t\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t}");
            strBuilderSqlHelper.AppendLine("");
            strBuilderSqlHelper.AppendLine("\t\tpublic static SqlDataReader ExecuteDataReader(string cmdText, params SqlParameter[] parameters)");
            strBuilderSqlHelper.AppendLine("\t\t{");
            // The connection stays open for the returned reader, which closes it when it is closed.
            strBuilderSqlHelper.AppendLine("\t\t\tSqlConnection conn = new SqlConnection(connstr);");
            strBuilderSqlHelper.AppendLine("\t\t\tconn.Open();");
            strBuilderSqlHelper.AppendLine("\t\t\tusing (SqlCommand cmd = conn.CreateCommand())");
            strBuilderSqlHelper.AppendLine("\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\tcmd.CommandText = cmdText;");
            strBuilderSqlHelper.AppendLine("\t\t\t\tcmd.Parameters.AddRange(parameters);");
            // With CloseConnection, closing the returned reader also closes the connection that
            // was opened above. This is the only helper that leaves the connection open after it
            // returns.
            strBuilderSqlHelper.AppendLine("\t\t\t\treturn cmd.ExecuteReader(CommandBehavior.CloseConnection);");
            strBuilderSqlHelper.AppendLine("\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t}");
            // FromDbValue and ToDbValue convert between DBNull and null. ToModel uses the first
            // one and every generated SqlParameter value uses the second one, so null model
            // properties are stored as SQL NULL.
            strBuilderSqlHelper.AppendLine("\t\tpublic static object FromDbValue(object value)");
            strBuilderSqlHelper.AppendLine("\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\tif (value == DBNull.Value)");
            strBuilderSqlHelper.AppendLine("\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\treturn null;");
            strBuilderSqlHelper.AppendLine("\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t\telse");
            strBuilderSqlHelper.AppendLine("\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\treturn value;");
            strBuilderSqlHelper.AppendLine("\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t}");
            strBuilderSqlHelper.AppendLine("\t\tpublic static object ToDbValue(object value)");
            strBuilderSqlHelper.AppendLine("\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\tif (value == null)");
            strBuilderSqlHelper.AppendLine("\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\treturn DBNull.Value;");
            strBuilderSqlHelper.AppendLine("\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t\telse");
            strBuilderSqlHelper.AppendLine("\t\t\t{");
            strBuilderSqlHelper.AppendLine("\t\t\t\treturn value;");
            strBuilderSqlHelper.AppendLine("\t\t\t}");
            strBuilderSqlHelper.AppendLine("\t\t}");
            strBuilderSqlHelper.AppendLine("\t}");
            strBuilderSqlHelper.AppendLine("}");
            // This file goes into the same DAL folder as the table classes and replaces any
            // existing SqlHelper.cs there.
            File.WriteAllText(this.txtFolderPath.Text + "\\DAL\\SqlHelper.cs", strBuilderSqlHelper.ToString());
            this.textBox1.Text += "SqlHelper.cs 生成完毕！\r\n";
            this.textBox1.Text += "DAL层生成完毕！\r\n";
        }

        /// <summary>
        /// 
        /// Model方法
        /// 
        /// </summary>
        private void CreateModel()
        {
            // Writes one class per checked table, with one auto-property for each column that the
            // column query returns.
            this.textBox1.Text += "正在生成Model层...\r\n";
            //打开列表中被选中的数据表
            foreach (string tableName in clbTables.CheckedItems)
            {
                //sql命令，获取字段
                string sql = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tablename";
                // Same column query that CreateDAL uses for ToModel. Property types and the DAL
                // casts therefore come from the same rows and the same mapping.
                DataTable dt = this.ExecuteDataTable(sql,
                    new SqlParameter("@tablename", tableName));
                //生成Model代码
                this.textBox1.Text += "正在生成" + tableName + ".cs...\r\n";
                //拼接代码
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.AppendLine("using System;");
                strBuilder.AppendLine("using System.Collections.Generic;");
                strBuilder.AppendLine("using System.Linq;");
                strBuilder.AppendLine("using System.Text;");
                strBuilder.AppendLine("");
                strBuilder.AppendLine("namespace " + this.txtNamespace.Text + ".Model");
                strBuilder.AppendLine("{");
                // The class name is exactly the table name, and the DAL and BLL files refer to
                // that name as the model type.
                strBuilder.AppendLine("\tpartial class " + tableName);
                strBuilder.AppendLine("\t{");
                //遍历生成数据表中的每个字段
                foreach (DataRow row in dt.Rows)
                {
                    string columnName = (string)row["COLUMN_NAME"];
                    string netType = ToNetType((string)row["DATA_TYPE"]);
                    netType = ToNullableWhereAllowed(netType, row);
                    // Example: User(ID int NOT NULL, Name nvarchar NULL, Age int NULL) gives
                    // "public int ID", "public string Name" and "public int? Age".
                    strBuilder.AppendLine("\t\tpublic " + netType + " " + columnName + " { get; set; }");
                }
                strBuilder.AppendLine("\t}");
                strBuilder.AppendLine("}");
                //创建文件夹，并将代码存入其中
                Directory.CreateDirectory(this.txtFolderPath.Text + "\\Model\\");
                // The file is named after the table with no suffix, such as Model\User.cs, unlike
                // UserDAL.cs and UserBLL.cs.
                File.WriteAllText(this.txtFolderPath.Text + "\\Model\\" + tableName + ".cs", strBuilder.ToString());
                this.textBox1.Text += tableName + ".cs 生成完毕！\r\n";
            }
            this.textBox1.Text += "Model层生成完毕！\r\n";
        }

        /// <summary>
        /// 
        /// App.config方法
        /// 
        /// </summary>
        private void CreateAppConfig()
        {
            // Writes a minimal config with a single connection string named conStr, which the
            // generated SqlHelper reads.
            this.textBox1.Text += "正在生成App.config...\r\n";
            //拼接代码
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            strBuilder.AppendLine("<configuration>");
            strBuilder.AppendLine("\t<connectionStrings>");
            // SecurityElement.Escape replaces &, <, >, " and ' with XML entities, so the
            // connection string stays a valid attribute value. For example, "Password=a&b" is
            // written as "Password=a&amp;b".
            strBuilder.AppendLine("\t\t<add name=\"conStr\" connectionString=\"" + System.Security.SecurityElement.Escape(txtConnStr.Text) + "\" />");
            strBuilder.AppendLine("\t</connectionStrings>");
            strBuilder.AppendLine("</configuration>");
            //生成文件
            File.WriteAllText(this.txtFolderPath.Text + "\\App.config", strBuilder.ToString());
            this.textBox1.Text += "App.config生成完毕！\r\n";
        }

        /// <summary>
        /// 
        /// 生成代码按钮
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateCodeFile_Click(object sender, EventArgs e)
        {
            //判断命名空间和存储路径是否为空
            if (string.IsNullOrEmpty(txtNamespace.Text) || string.IsNullOrEmpty(txtFolderPath.Text))
            {
                // This check runs before the result box is cleared, so a rejected click leaves the
                // previous run's log visible.
                MessageBox.Show("命名空间和存储路径不能为空！");
                return;
            }
            // Clearing the box resets the log for each run, and the Create methods then append to
            // it line by line.
            this.textBox1.Text = "";
            this.textBox1.Text += "三层架构代码文件开始生成...\r\n";
            this.textBox1.Text += "文件生成目录为：" + this.txtFolderPath.Text + "\\\r\n";
            //判断复选框是否被选中，并生成相应的代码
            if (cbBLL.Checked)
            {
                CreateBLL();
            }
            if (cbDAL.Checked)
            {
                CreateDAL();
            }
            if (cbModel.Checked)
            {
                CreateModel();
            }
            //弹出App.config生成对话框
            DialogResult isCreateAppConfigDialogResult = MessageBox.Show("是否自动生成用于连接数据的的App.config？", "生成App.config", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (isCreateAppConfigDialogResult == DialogResult.Yes)
            {
                CreateAppConfig();
            }
            //弹出打开文件夹对话框
            this.textBox1.Text += "文件已全部生成完毕！\r\n";
            // Process.Start opens Explorer on the chosen folder. The run is finished at this
            // point, whatever is answered here.
            DialogResult openFolderDialogResult = MessageBox.Show("是否打开生成文件夹？", "文件生成完毕", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (openFolderDialogResult == DialogResult.Yes)
            {
                System.Diagnostics.Process.Start("explorer.exe", this.txtFolderPath.Text);
            }
        }

        /// <summary>
        /// 
        /// 生成数据库连接字符串按钮
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateSQLString_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks this form until Form2 closes. Form2 gets this instance through
            // ParentForm1, and CenterParent places it over this window.
            Form2 f2 = new Form2();
            f2.ParentForm1 = this;
            f2.StartPosition = FormStartPosition.CenterParent;
            f2.ShowDialog();
        }

    }
}
