using System;
using System.Xml;

using Csla;
using Csla.Validation;

namespace ValviVik.PrireZa.Data.Ranger
{
    /// <summary>
    /// One additional criterion of a report selection: a labelled field and its From..To range.
    /// It is valid with a label and at least one end of the range.
    /// </summary>
    [Serializable]
    public class RangerReportCriteria : BusinessBase<RangerReportCriteria>
    {
        private static PropertyInfo<string> LabelNameProperty = RegisterProperty<string>(new PropertyInfo<string>("LabelName"));
        private static PropertyInfo<string> FromProperty = RegisterProperty<string>(new PropertyInfo<string>("From"));
        private static PropertyInfo<string> ToProperty = RegisterProperty<string>(new PropertyInfo<string>("To"));

        private Guid _id = Guid.NewGuid();

        public RangerReportCriteria()
        {
            MarkAsChild();
        }

        /// <summary>
        /// The criteria page marks a row deleted before it removes it from the list (the list is
        /// kept with the report selection, never saved), so a row may be marked though it is a child.
        /// </summary>
        public override void Delete()
        {
            MarkDeleted();
        }

        public string LabelName
        {
            get { return GetProperty(LabelNameProperty); }
            set { SetProperty(LabelNameProperty, value); }
        }

        public string From
        {
            get { return GetProperty(FromProperty); }
            set { SetProperty(FromProperty, value); }
        }

        public string To
        {
            get { return GetProperty(ToProperty); }
            set { SetProperty(ToProperty, value); }
        }

        protected override object GetIdValue()
        {
            return _id;
        }

        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(CommonRules.StringRequired, "LabelName");
            ValidationRules.AddRule<RangerReportCriteria>(RangeGiven, "From");
            ValidationRules.AddDependentProperty("To", "From");
        }

        private static bool RangeGiven(RangerReportCriteria target, RuleArgs e)
        {
            if (string.IsNullOrEmpty(target.From) && string.IsNullOrEmpty(target.To))
            {
                e.Description = "From or To is required";
                return false;
            }
            return true;
        }

        public static RangerReportCriteria Create()
        {
            RangerReportCriteria c = new RangerReportCriteria();
            c.ValidationRules.CheckRules();
            return c;
        }

        /// <summary>From a saved ActionItem: S2 the label, S3 From, S4 To.</summary>
        public static RangerReportCriteria CreateFromActionItem(ActionItem ai)
        {
            RangerReportCriteria c = Create();
            c.LabelName = ai.S2;
            c.From = ai.S3;
            c.To = ai.S4;
            return c;
        }

        /// <summary>From a ReportCriteria element (LabelName, From, To).</summary>
        public static RangerReportCriteria Get(ValviVik.PrireZa.Util.WxXmlDocument doc, XmlNode node)
        {
            RangerReportCriteria c = Create();
            c.LabelName = doc.GetStringFromNode(node, "LabelName");
            c.From = doc.GetStringFromNode(node, "From");
            c.To = doc.GetStringFromNode(node, "To");
            return c;
        }
    }

    /// <summary>
    /// The additional criteria of a report selection.
    /// </summary>
    [Serializable]
    public class AdditionalCriteriaList : BusinessListBase<AdditionalCriteriaList, RangerReportCriteria>
    {
        public AdditionalCriteriaList()
        {
        }

        public static AdditionalCriteriaList Create()
        {
            return new AdditionalCriteriaList();
        }

        protected override object AddNewCore()
        {
            RangerReportCriteria c = RangerReportCriteria.Create();
            Add(c);
            return c;
        }
    }
}
