using System;
using System.Collections.Generic;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// One section of the report menu (the REPORTSECTIONID that its REPORTS rows carry): its
    /// reports, and those of them that an employee may run.
    /// </summary>
    [Serializable()]
    public class ReportSection
    {
        private readonly int _sectionId;

        private ReportSection(int sectionId)
        {
            _sectionId = sectionId;
        }

        public int SectionId
        {
            get { return _sectionId; }
        }

        public static ReportSection Get(int sectionId)
        {
            return new ReportSection(sectionId);
        }

        /// <summary>The section's reports, by name.</summary>
        public IList<Reports> ReportList
        {
            get { return Reports.GetList("REPORTSECTIONID={0}", "REPORTNAME", _sectionId); }
        }

        /// <summary>The section's reports that <paramref name="employee"/> has the rights to run.</summary>
        public List<Reports> GetEmployeeFilteredReportList(EMPLOYEE employee)
        {
            List<Reports> result = new List<Reports>();
            foreach (Reports report in ReportList)
            {
                if (employee != null && employee.HasPermission(report))
                    result.Add(report);
            }
            return result;
        }
    }
}
