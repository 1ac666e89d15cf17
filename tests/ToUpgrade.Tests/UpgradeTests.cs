/*
 * Tests MainForm's private Upgrade method, called through reflection, against a sample database
 * copied beside the application as dt.dll. xUnit builds a new instance, and so a new form, for
 * each test, and calls Dispose afterwards, which deletes the copy. One test upgrades once and
 * reads back the settings row and the two new empty tables. The other expects a throw when the
 * file is missing and when it is upgraded twice.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using To251;
using Xunit;

namespace ToUpgrade.Tests
{
    public class UpgradeTests : IDisposable
    {
        private readonly string database = Path.Combine(Application.StartupPath, "dt.dll");
        private readonly MainForm form = new MainForm();

        public void Dispose()
        {
            form.Dispose();
            File.Delete(database);
        }

        private void Upgrade()
        {
            try
            {
                typeof(MainForm).GetMethod("Upgrade", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the exception Upgrade raised rather than the reflection wrapper, so
                // Assert.Throws can match its type.
                throw ex.InnerException;
            }
        }

        private void CopySample()
        {
            // Climbs five folders up from the test output folder to stubs/dt.dll; true overwrites
            // any earlier copy.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "dt.dll"), database, true);
        }

        [Fact]
        public void UpgradeAddsTheSettingsAndTheNewTables()
        {
            CopySample();
            Upgrade();

            // var: off Windows the reader is the stand-in's, and System.Data holds a type of the same name.
            var config = form.GetDataReader("select * from config_info");
            Assert.True(config.Read());
            Assert.Equal("2012年11月11日 11时11分", config["backupTime"]);
            Assert.Equal("no", config["IsMin"]);
            Assert.Equal("no", config["IsSpecial"]);
            Assert.Equal("no", config["IsPoint"]);
            Assert.Equal("no", config["AutoLogin"]);
            Assert.Equal("no", config["IsFirst"]);
            Assert.Equal("7", config["BackupDay"]);
            Assert.Equal(@"D:\huishenghuo", config["Backuppath"]);
            Assert.Equal("no", config["AutoOpen"]);
            Assert.Equal("1.0", config["Opacity"]);
            Assert.Equal("2.6", config["SoftVersions"]);
            // A second Read failing shows that the upgrade left exactly one settings row.
            Assert.False(config.Read());

            Assert.False(form.GetDataReader("select * from YusuanDetail_info").HasRows);
            Assert.False(form.GetDataReader("select * from zhuanzhang").HasRows);
            DataSet data = new DataSet();
            data.ReadXml(database);
            // Reads the saved file itself, since both tables are empty and a reader exposes no
            // column names.
            Assert.Equal(new[] { "Id", "TId", "MoneySum", "AddTime", "IsType", "Remark" }, data.Tables["YusuanDetail_info"].Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "Id", "addTime", "Qishi", "Mubiao", "Jine", "qishiZhiqian", "Mubiaozhiqian", "Userid" }, data.Tables["zhuanzhang"].Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        [Fact]
        public void UpgradeFailsWithoutTheDatabaseOrWhenItIsUpgradedAlready()
        {
            Assert.Throws<FileNotFoundException>(() => Upgrade());

            CopySample();
            Upgrade();
            Assert.Throws<InvalidOperationException>(() => Upgrade());
        }
    }
}
