/*
 * Defines a read-only CSLA class for item-limit checks across several items, along with its
 * supporting types: a per-item result holder whose LimitItem entries record a start date, a limit
 * and either an init-group flag or a group number; a field set mapping transaction rows joined to
 * their limit group; fetch criteria naming items, an employee and a returns flag; and a static
 * query that reports which of a list of item numbers have limit records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;



namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
	public partial class IssueBin : TransactionableObject<IssueBin>, IContainsComponent<STATION>
	{
		private partial class ItemsLimitStatusInfo : ReadOnlyBase<ItemsLimitStatusInfo>
		{
			public class ItemsLimitStatus
			{
				public string ItemGroup { get; set; } = string.Empty;
				public List<LimitItem> LimitItems { get; set; } = new List<LimitItem>();
				public List<LimitItem> GroupLimitItems { get; set; } = new List<LimitItem>();
				/// <summary>
				/// ItemNumber can only be set here, so each result stays tied to one item for its
				/// lifetime.
				/// </summary>
				public ItemsLimitStatus(string itemNumber) => ItemNumber = itemNumber;
				public string ItemNumber { get; private set; }
				public ItemLimitStatus Status { get; set; }
				public bool LimitFound { get; set; }
				public bool Ok { get; set; }

				public class LimitItem
				{
					/// <summary>
					/// This form sets the init-group flag and leaves GroupNumber at 0, while the
					/// form below sets GroupNumber and leaves BInitGroup false.
					/// </summary>
					public LimitItem(bool bInitGroup, DateTime start, int itemLimit)
					{
						BInitGroup = bInitGroup;
						Start = start;
						ItemLimit = itemLimit;
					}

					public LimitItem(DateTime start, int groupNumber, int itemLimit)
					{
						Start = start;
						GroupNumber = groupNumber;
						ItemLimit = itemLimit;
					}
					public bool BInitGroup { get; set; }
					public DateTime Start { get; set; }
					public int ItemLimit { get; set; }
					public int GroupNumber { get; set; }
				}
			}

			public class TransGroupLimits : FieldSet<TransGroupLimits>
			{
				private static FieldMappedProperty<string> ItemProperty;
				private static FieldMappedProperty<int> ItemLimitGrpNoProperty;
				private static FieldMappedProperty<DateTime> TransDateProperty;
				private static FieldMappedProperty<int> QuantityProperty;

				static TransGroupLimits()
				{
					ItemProperty = RegisterProperty<string>(new FieldMappedProperty<string>("ITEM", nameof(Item)));
					ItemLimitGrpNoProperty = RegisterProperty<int>(new FieldMappedProperty<int>("ItemLimitGrpNo", nameof(ItemLimitGrpNo)));
					TransDateProperty = RegisterProperty<DateTime>(new FieldMappedProperty<DateTime>("TRANSDATE", nameof(TransDate)));
					QuantityProperty = RegisterProperty<int>(new FieldMappedProperty<int>("Quantity", nameof(Quantity)));

					// The inner join keeps only transactions whose item appears in
					// itemlimitgrpext, so every row carries that item's ItemLimitGrpNo.
					TableSpecification = "trans inner join itemlimitgrpext on itemlimitgrpext.itemnumber = trans.item";
				}

				public string Item => GetProperty(ItemProperty);
				public int ItemLimitGrpNo => GetProperty(ItemLimitGrpNoProperty);
				public DateTime TransDate => GetProperty(TransDateProperty);
				public int Quantity => GetProperty(QuantityProperty);
			}

			[Serializable]
			public class Criteria
			{
				public List<string> itemNumbers;
				public string _employee;
				public bool returnsResetItemLimits = true;

				public Criteria(List<string> itemNumbers, string employee, bool returnsResetItemLimits)
				{
					this.itemNumbers = itemNumbers;
					this._employee = employee;
					this.returnsResetItemLimits = returnsResetItemLimits;
				}
			}

			public List<string> restrictedItems = new List<string>();

			public ItemsLimitStatusInfo()
			{

			}

			internal static bool LimitsExist(List<string> itemNumbers, out HashSet<string> items)
			{
				SQLFilterBuilder builder = new SQLFilterBuilder();
				// Each number is wrapped in single quotes, with embedded quotes doubled and null
				// turned into an empty string, so A'B becomes 'A''B' in the IN list.
				builder.Append("ITEMNUMBER in (" + string.Join(",", itemNumbers.Select(x => "'" + (x ?? string.Empty).Replace("'", "''") + "'")) + ")");

				// items receives each distinct item number among the returned ITEMLIMIT rows, and
				// the method returns true when at least one was found.
				items = new HashSet<string>(WORMapperBusinessBase<ITEMLIMIT>.GetList(builder.GetFilterString()).GroupBy(x => x.ItemNumber).Where(x => x.Count() > 0).Select(x => x.Key));
				return items.Any();
			}
		}
	}
}
