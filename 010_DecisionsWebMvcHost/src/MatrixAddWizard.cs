/*
 * Holds report field infos and data dimensions as mutable lists. A null constructor argument
 * leaves that list empty, not null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using TorveNor.Design.Report;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.Design.Report.Matrix;

public class MatrixAddWizard
{
	public List<ReportFieldInfo> ReportFieldInfos = new List<ReportFieldInfo>();
	public List<DataDimension> DataDimensions = new List<DataDimension>();

	/// <summary>
	/// ToList copies each array, so later changes to the arrays passed in do not reach these lists.
	/// </summary>
	public MatrixAddWizard(ReportFieldInfo[] reportFieldInfos, DataDimension[] dataDimensions)
	{
		if (reportFieldInfos != null)
		{
			ReportFieldInfos = reportFieldInfos.ToList<ReportFieldInfo>();
		}
		if (dataDimensions != null)
		{
			DataDimensions = dataDimensions.ToList<DataDimension>();
		}
	}
}
