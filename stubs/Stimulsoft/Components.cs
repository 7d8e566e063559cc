// Stand-in for the Stimulsoft report renderer (Stimulsoft.Report.Components): the report
// components RangerBO looks up and sets (data band sort, group header conditions, text, image
// column).
using System.Collections.Generic;

namespace Stimulsoft.Report.Components
{
    public enum StiComponentId
    {
        StiComponent,
        StiDataBand,
        StiGroupHeaderBand,
        StiText,
        StiImage,
    }

    public abstract class StiComponent
    {
        protected StiComponent(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public abstract StiComponentId ComponentId { get; }
    }

    public class StiComponentsCollection : List<StiComponent>
    {
    }

    /// <summary>A band repeated for each row of its data source.</summary>
    public class StiDataBand : StiComponent
    {
        public StiDataBand(string name) : base(name) { }

        public override StiComponentId ComponentId { get { return StiComponentId.StiDataBand; } }

        public string DataSourceName { get; set; }

        /// <summary>Pairs of direction ("ASC"/"DESC") and column name.</summary>
        public string[] Sort { get; set; }
    }

    public class StiGroupConditionExpression
    {
        public StiGroupConditionExpression(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }

    public class StiGroupHeaderBand : StiComponent
    {
        public StiGroupHeaderBand(string name) : base(name) { }

        public override StiComponentId ComponentId { get { return StiComponentId.StiGroupHeaderBand; } }

        public StiGroupConditionExpression Condition { get; set; }
    }

    public class StiText : StiComponent
    {
        public StiText(string name) : base(name) { }

        public override StiComponentId ComponentId { get { return StiComponentId.StiText; } }

        public string Text { get; set; }
    }

    public class StiImage : StiComponent
    {
        public StiImage(string name) : base(name) { }

        public override StiComponentId ComponentId { get { return StiComponentId.StiImage; } }

        /// <summary>"Source.Relation.Column" the image is read from.</summary>
        public string DataColumn { get; set; }
    }
}
