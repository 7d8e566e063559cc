namespace CMRestAPI.Models
{
	using System.Linq;
	using System.Xml.Linq;
	using ValviVik.PrireZa.BOL.Ranger;
	using ValviVik.PrireZa.Data.Util;

	//------------------------------------------------------------------
	/// <summary>
	/// A job left for the server agent to run later, such as printing or sending the purchase
	/// orders that a purchase submit made (ProcessingCodes.AutoPrintPO): queued as a SERVERJOB
	/// row whose parameters carry the report request (report, PO numbers, delivery).
	/// </summary>
	public class PersistantJob
	{
		private PersistantJob(ProcessingCodes code)
		{
			ProcessingCode = code;
		}

		public static PersistantJob Create(ProcessingCodes code)
		{
			return new PersistantJob(code);
		}

		public ProcessingCodes ProcessingCode { get; private set; }

		/// <summary>The report to run: its file, PO numbers and how it is delivered.</summary>
		public CmReportRequest TheReportRequest { get; set; }

		/// <summary>The SERVERJOB key once saved.</summary>
		public int ServerJobNo { get; private set; }

		/// <summary>Queues the job (a SERVERJOB row) and returns it with its key.</summary>
		public PersistantJob Save()
		{
			ServerJobXMLRequest request = ServerJobXMLRequest.Create(ProcessingCode);
			if (TheReportRequest != null)
			{
				if (TheReportRequest.PONumbers.Count > 0)
				{
					request.LongParam = TheReportRequest.PONumbers[0];
				}
				request.StringParam = new XElement("reportrequest",
					new XElement("rptname", TheReportRequest.RptName),
					new XElement("printcode", (int)TheReportRequest.ThePrintCode),
					new XElement("printer", TheReportRequest.Printer),
					new XElement("emailaddress", TheReportRequest.EMailAddress),
					new XElement("outputfilename", TheReportRequest.OutputFileName),
					new XElement("subject", TheReportRequest.Subject),
					TheReportRequest.PONumbers.Select(n => new XElement("ponumber", n))).ToString(SaveOptions.DisableFormatting);
			}
			request = request.Save();
			ServerJobNo = request.ServerJobNo;
			return this;
		}
	}
}
