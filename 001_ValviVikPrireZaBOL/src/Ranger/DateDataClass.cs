using System;
using System.ComponentModel;
using ValviVik.Crystal.Interface;

namespace ValviVik.PrireZa.BOL.Ranger
{
	/// <summary>
	/// Provides the list of date selections (RangerDateData) of a report section: the date
	/// columns of the section's selections, which a report's date range may be applied to.
	/// </summary>
	[Serializable]
	public class DateDataClass : System.ComponentModel.BindingList<RangerDateData>
	{
		/// <summary>
		/// Clears the list and fills it with the date selections of the section. A section with
		/// no date column leaves the list empty.
		/// </summary>
		public void LoadForSection(int Section)
		{
			this.Clear();
			SelDataClass selections = new SelDataClass();
			selections.LoadForSection(Section);
			foreach (RangerSelectionData sData in selections)
			{
				if (sData.Type != RType.rtDate || string.IsNullOrEmpty(sData.DataName))
					continue;
				RangerDateData datum = new RangerDateData();
				datum.LabelName = sData.LabelName;
				datum.LabelID = sData.LabelName;
				datum.DataName = RangerBO.UppercaseTablename(sData.DataName);
				if (!this.Contains(datum))
					this.Add(datum);
			}
		}
	}
}
