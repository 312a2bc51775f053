using System;
using System.Data;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Typed data set of the driver-card download reminder: KT_DRIVER_CARD has the columns that
	/// DBReports.GetADrvDownloadReminder selects, so the reminder report gets them typed.
	/// </summary>
	public class Dataset_DownloadReminder : DataSet
	{
		public Dataset_DownloadReminder()
		{
			this.DataSetName = "Dataset_DownloadReminder";
			this.Tables.Add(new KT_DRIVER_CARDDataTable());
		}

		public class KT_DRIVER_CARDDataTable : DataTable
		{
			public KT_DRIVER_CARDDataTable() : base("KT_DRIVER_CARD")
			{
				this.Columns.Add("Nextdownload", typeof(DateTime));
				this.Columns.Add("kf_site_name", typeof(string));
				this.Columns.Add("KF_SUR_NM", typeof(string));
				this.Columns.Add("KF_FOR_NM", typeof(string));
				this.Columns.Add("drv_code", typeof(string));
				this.Columns.Add("sDriverCardNumber", typeof(string));
				this.Columns.Add("KF_LASTDOWNLOAD_DATE", typeof(DateTime));
				this.Columns.Add("KF_FIRSTACTIVITYDATE", typeof(DateTime));
				this.Columns.Add("KF_LAST_ACTIVITYDATE", typeof(DateTime));
				this.Columns.Add("drv_id", typeof(string));
				this.Columns.Add("DrvName", typeof(string));
			}
		}
	}
}
