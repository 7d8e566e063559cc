/*
 * Tests the option tree and the table audit options against the stored settings. ShowWarnings
 * picks a node of a list by its label resource ID. The first test flips that option, saves the
 * list, resets the settings cache, and reads the value back from the cache and from a fresh tree.
 * The second test saves its own audit table and field, fetches the audit options, enables the
 * table and saves the options in a transaction.
 */
using System;
using System.Linq;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Options;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The business layer's option tree over the global settings in the database.</summary>
    public class OptionTests
    {
        private static OptionTreeObject ShowWarnings(OptionTreeObjectList list)
        {
            // First throws when no node has this label, so a missing option fails the test here.
            return list.First(x => x.NodeData != null && x.NodeData.LabelResourceID == "IDS_OPTIONS_SHOWWARNINGS");
        }

        [Fact]
        public void An_option_saved_through_the_option_tree_reads_back()
        {
            OptionTreeObjectList list = OptionTreeObjectList.GetOptionList(OptionManager.CategoryType.Configuration);
            // OptionValue is compared with true.Equals, so any value other than the boolean true
            // reads as false.
            bool before = true.Equals(ShowWarnings(list).OptionValue);
            ShowWarnings(list).OptionValue = !before;
            list.Save();

            // Reset drops cached values so the Get below reads what the save stored. The old value
            // is passed as the default, so a read that finds nothing fails the assertion.
            GlobalSettingsCache.Reset();
            Assert.Equal(!before, GlobalSettingsCache.Get("Options", "Warnings", before));
            OptionTreeObjectList again = OptionTreeObjectList.GetOptionList(OptionManager.CategoryType.Configuration);
            Assert.Equal(!before, true.Equals(ShowWarnings(again).OptionValue));
        }

        [Fact]
        public void Table_audit_options_list_the_audited_tables_and_fields_and_save_a_changed_mode()
        {
            string table = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            TableAudit audit = TableAudit.Create();
            audit.TableName = table;
            audit.AuditEnabled = false;
            audit.Save();
            TableAuditField field = TableAuditField.Create();
            field.TableName = table;
            field.FieldName = "NAME";
            field.FieldAuditType = 1;
            field.Save();

            TableAuditOptions options = DataPortal.Fetch<TableAuditOptions>(null);
            Assert.Contains(options.TableAuditFieldList, x => x.TableName == table && x.FieldName == "NAME");
            options.TableAuditList.First(x => x.TableName == table).AuditEnabled = true;
            // Update runs inside a Base transaction with the context passed in.
            TransactionContext.ExecuteInTransaction("Base", ctx => options.Update(ctx));

            // The table was saved with auditing off, so true here can only come from the options
            // save.
            Assert.True(TableAudit.Get(table).AuditEnabled);
        }
    }
}
