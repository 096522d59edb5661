using System;
using System.CodeDom.Compiler;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;
using Xunit;
using static Model代码生成器.Tests.FormDriver;

namespace Model代码生成器.Tests
{
    public class Form1Tests : IDisposable
    {
        // The README's test command starts the SQL Server stand-in on this port with stubs/SqlServer/sample.sql.
        const string StandIn = "Data Source=127.0.0.1,14330;Initial Catalog=Sample;User ID=sa;Password=secret";
        const string AskAppConfig = "是否自动生成用于连接数据的的App.config？";
        const string AskOpenFolder = "是否打开生成文件夹？";

        readonly Form1 form = new Form1();
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public Form1Tests()
        {
            form.Show();
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            form.Close();
            Directory.Delete(folder, true);
        }

        string Written(string path)
        {
            return File.ReadAllText(Path.Combine(folder, path));
        }

        /// <summary>Presses 连接 with the stand-in's connection string; no message box may show.</summary>
        void ConnectToStandIn()
        {
            Get<TextBox>(form, "txtConnStr").Text = StandIn;
            Assert.Empty(Click(Get<Button>(form, "btnConnect")));
        }

        /// <summary>Connects to the stand-in and checks its tables, as a user does before generating.</summary>
        void ConnectAndCheckAllTables()
        {
            ConnectToStandIn();
            var tables = Get<CheckedListBox>(form, "clbTables");
            for (int i = 0; i < tables.Items.Count; i++) tables.SetItemChecked(i, true);
        }

        [Fact]
        public void Start_OpensTheMainWindowWithItsIcon()
        {
            Assert.True(form.Visible);
            var icon = form.Icon.ToBitmap();
            // The resource is a blank placeholder: every pixel is transparent, unlike Mono's default icon.
            Assert.All(Enumerable.Range(0, icon.Width * icon.Height), i => Assert.Equal(0, icon.GetPixel(i % icon.Width, i / icon.Width).A));
        }

        [Fact]
        public void ConnectionStringDialog_PutsTheComposedStringIntoTheBox()
        {
            Click(Get<Button>(form, "btnCreateSQLString"), dialog =>
            {
                Get<TextBox>(dialog, "txtServer").Text = "127.0.0.1,14330";
                Get<TextBox>(dialog, "txtDatabase").Text = "Sample";
                Get<TextBox>(dialog, "txtUserName").Text = "sa";
                Get<TextBox>(dialog, "txtPassword").Text = "secret";
                Get<Button>(dialog, "btnOK").PerformClick();
            });
            Assert.Equal(StandIn, Get<TextBox>(form, "txtConnStr").Text);
        }

        [Fact]
        public void Connect_ListsTheTablesOfTheDatabase()
        {
            ConnectToStandIn();
            Assert.Equal(new[] { "Customer", "Product" }, Get<CheckedListBox>(form, "clbTables").Items.Cast<string>());
        }

        [Fact]
        public void Connect_WhereNothingListens_ShowsItsMessageAndListsNothing()
        {
            Get<TextBox>(form, "txtConnStr").Text = "Data Source=127.0.0.1,1;Initial Catalog=Sample;User ID=sa;Password=secret;Connect Timeout=2";
            var messages = Click(Get<Button>(form, "btnConnect"), Press("OK"));
            Assert.Equal(new[] { "暂时无法连接数据库，请检查数据库连接字符串是否正确！" }, messages);
            Assert.Empty(Get<CheckedListBox>(form, "clbTables").Items);
        }

        [Fact]
        public void ChooseFolder_SetsTheOutputFolderToTheChosenOne()
        {
            Click(Get<Button>(form, "btnChooseFloder"), dialog =>
            {
                var tree = dialog.Controls.OfType<TreeView>().Single();
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(node => node.Text == "Personal");
                Press("OK")(dialog);
            });
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Get<TextBox>(form, "txtFolderPath").Text);
        }

        [Fact]
        public void Generate_AllLayers_WritesTheFilesAndAppConfigAndOpensTheFolder()
        {
            ConnectAndCheckAllTables();
            Get<TextBox>(form, "txtNamespace").Text = "Shop";
            Get<TextBox>(form, "txtFolderPath").Text = folder;
            Get<CheckBox>(form, "cbModel").Checked = Get<CheckBox>(form, "cbDAL").Checked = Get<CheckBox>(form, "cbBLL").Checked = true;

            // The second Yes runs explorer.exe, the stand-in in stubs/ on PATH.
            var messages = Click(Get<Button>(form, "btnCreateCodeFile"), Press("Yes"), Press("Yes"));

            Assert.Equal(new[] { AskAppConfig, AskOpenFolder }, messages);
            string model = Written("Model/Customer.cs");
            Assert.Contains("namespace Shop.Model", model);
            Assert.Contains("public int ID { get; set; }", model);
            Assert.Contains("public string Name { get; set; }", model);
            Assert.Contains("public bool IsVip { get; set; }", model);
            // CreatedAt allows NULL.
            Assert.Contains("public DateTime? CreatedAt { get; set; }", model);
            Assert.Contains("public decimal Price { get; set; }", Written("Model/Product.cs"));
            Assert.Contains("public Guid Code { get; set; }", Written("Model/Product.cs"));
            string dal = Written("DAL/CustomerDAL.cs");
            Assert.Contains("namespace Shop.DAL", dal);
            Assert.Contains("INSERT INTO Customer(Name,IsVip,CreatedAt) VALUES (@Name,@IsVip,@CreatedAt)", dal);
            Assert.Contains("DELETE FROM Customer WHERE ID = @id", dal);
            Assert.Contains("UPDATE Customer SET Name=@Name,IsVip=@IsVip,CreatedAt=@CreatedAt WHERE ID=@ID", dal);
            Assert.Contains("SELECT * FROM Customer WHERE ID=@ID", dal);
            Assert.Contains("model.CreatedAt = (DateTime?)SqlHelper.FromDbValue(row[\"CreatedAt\"]);", dal);
            // Product's key is ProductID: neither INSERT nor SET writes it.
            Assert.Contains("INSERT INTO Product(Title,Price,Code) VALUES (@Title,@Price,@Code)", Written("DAL/ProductDAL.cs"));
            Assert.Contains("UPDATE Product SET Title=@Title,Price=@Price,Code=@Code WHERE ProductID=@ProductID", Written("DAL/ProductDAL.cs"));
            Assert.Contains("partial class SqlHelper", Written("DAL/SqlHelper.cs"));
            string bll = Written("BLL/ProductBLL.cs");
            Assert.Contains("namespace Shop.BLL", bll);
            Assert.Contains("return new ProductDAL().Get(id);", bll);
            Assert.Contains("<add name=\"conStr\" connectionString=\"" + StandIn + "\" />", Written("App.config"));
        }

        [Fact]
        public void Generate_TheWrittenDataAccessCodeRunsWithTheWrittenAppConfig()
        {
            ConnectAndCheckAllTables();
            Get<TextBox>(form, "txtNamespace").Text = "Shop";
            Get<TextBox>(form, "txtFolderPath").Text = folder;
            Get<CheckBox>(form, "cbModel").Checked = Get<CheckBox>(form, "cbDAL").Checked = true;
            Click(Get<Button>(form, "btnCreateCodeFile"), Press("Yes"), Press("No"));

            var compiled = new CSharpCodeProvider().CompileAssemblyFromFile(
                new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Data.dll", "System.Xml.dll", "System.Configuration.dll" }, Path.Combine(folder, "Shop.dll")),
                Directory.GetFiles(folder, "*.cs", SearchOption.AllDirectories));
            Assert.Empty(compiled.Errors);
            var domain = AppDomain.CreateDomain("written code", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.Combine(folder, "App.config") });
            try
            {
                domain.SetData("assembly", compiled.PathToAssembly);
                domain.DoCallBack(UseTheWrittenCustomerDAL);
                // A customer added with a null Name and CreatedAt is read back with nulls, updated, and
                // read through ExecuteDataReader.
                Assert.Equal("Name null, CreatedAt null, IsVip False, updated True; reader: True, Name null", domain.GetData("seen"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>Runs in an application domain whose configuration is the written App.config; puts what it sees in "seen".</summary>
        static void UseTheWrittenCustomerDAL()
        {
            Assembly written = Assembly.LoadFrom((string)AppDomain.CurrentDomain.GetData("assembly"));
            Type customer = written.GetType("Shop.Model.Customer"), dal = written.GetType("Shop.DAL.CustomerDAL");
            object customerDAL = Activator.CreateInstance(dal);
            Func<object, string, object> property = (model, name) => customer.GetProperty(name).GetValue(model) ?? "null";

            object added = Activator.CreateInstance(customer);
            customer.GetProperty("IsVip").SetValue(added, true);
            int id = (int)dal.GetMethod("AddNew").Invoke(customerDAL, new[] { added });
            object read = dal.GetMethod("Get").Invoke(customerDAL, new object[] { id });
            customer.GetProperty("IsVip").SetValue(read, false);
            object updated = dal.GetMethod("Update").Invoke(customerDAL, new[] { read });
            read = dal.GetMethod("Get").Invoke(customerDAL, new object[] { id });
            string seen = string.Format("Name {0}, CreatedAt {1}, IsVip {2}, updated {3}", property(read, "Name"), property(read, "CreatedAt"), property(read, "IsVip"), updated);

            var parameters = new[] { new SqlParameter("@id", id) };
            using (var reader = (SqlDataReader)written.GetType("Shop.DAL.SqlHelper").GetMethod("ExecuteDataReader")
                .Invoke(null, new object[] { "SELECT Name FROM Customer WHERE ID = @id", parameters }))
            {
                seen += string.Format("; reader: {0}, Name {1}", reader.Read(), reader.IsDBNull(0) ? "null" : reader.GetString(0));
            }
            AppDomain.CurrentDomain.SetData("seen", seen);
        }

        [Fact]
        public void Generate_ModelOnly_AnsweredNo_WritesTheModelAlone()
        {
            ConnectAndCheckAllTables();
            Get<TextBox>(form, "txtNamespace").Text = "Shop";
            Get<TextBox>(form, "txtFolderPath").Text = folder;
            Get<CheckBox>(form, "cbModel").Checked = true;

            var messages = Click(Get<Button>(form, "btnCreateCodeFile"), Press("No"), Press("No"));

            Assert.Equal(new[] { AskAppConfig, AskOpenFolder }, messages);
            Assert.Equal(new[] { "Model" }, Directory.GetFileSystemEntries(folder).Select(Path.GetFileName));
            Assert.Equal(new[] { "Customer.cs", "Product.cs" }, Directory.GetFiles(Path.Combine(folder, "Model")).Select(Path.GetFileName).OrderBy(name => name));
        }

        [Fact]
        public void Generate_WithoutNamespace_ShowsItsMessageAndWritesNothing()
        {
            ConnectAndCheckAllTables();
            Get<TextBox>(form, "txtFolderPath").Text = folder;
            Get<CheckBox>(form, "cbModel").Checked = true;

            var messages = Click(Get<Button>(form, "btnCreateCodeFile"), Press("OK"));

            Assert.Equal(new[] { "命名空间和存储路径不能为空！" }, messages);
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }
    }
}
