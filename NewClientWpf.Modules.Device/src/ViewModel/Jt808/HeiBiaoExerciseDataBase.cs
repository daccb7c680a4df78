/*
 * Holds the start-block details of a driving-recorder data set and turns them into a table ready
 * for a grid. LoadStartBlock copies sixteen string values into the shared StartBlockData model,
 * each found by a path under $.data.startBlock in the reply JSON. GetStartBlockDataTable then
 * flattens that same model into a single-row DataTable whose headers come from localized resource
 * keys. Call LoadStartBlock first, because the table only reflects what was loaded; before that,
 * the row holds the empty model created by the constructor. ImportVdrFile is virtual and empty
 * here, so only an override gives it behavior.
 */
using System.Collections.Generic;
using System.Data;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using Prism.Events;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// 主要用于（JT809黑标）行驶记录仪基础数据
    /// </summary>
    public class HeiBiaoExerciseDataBase: ExerciseDataBase
    {
        public HeiBiaoExerciseDataBase()
        {
            // Created up front so LoadStartBlock can assign fields without a null check, and
            // GetStartBlockDataTable still yields a row when nothing was loaded.
            StartBlockData = new Model.Jt808.GetDrivingHistory.StartBlockModel();
        }

        /// <summary>
        /// 下载VDR采集数据
        /// </summary>
        /// <param name="vdrFilePath">VDR文件地址</param>
        public virtual void ImportVdrFile(string vdrFilePath)
        {

        }

        #region 起始块数据

        /// <summary>
        /// 起始块数据
        /// </summary>
        protected StartBlockModel StartBlockData { get; set; }

        /// <summary>
        /// 加载起始块数据
        /// </summary>
        /// <param name="jsonData"></param>
        protected void LoadStartBlock(JObject jsonData)
        {
            // Every value is stored as the raw string found at its path, and none is parsed or
            // checked here. The plate fields are read first but appear in the last columns of the
            // table, so load order has no effect on the grid.
            StartBlockData.PlateNo = jsonData.GetToken<string>( "$.data.startBlock.plateIdNo");  //车牌号
            StartBlockData.PlateType = jsonData.GetToken<string>( "$.data.startBlock.plateType");   //车牌类型
            StartBlockData.VinCode = jsonData.GetToken<string>( "$.data.startBlock.vehicleCode"); //车辆VIN号
            StartBlockData.PulseFactor = jsonData.GetToken<string>( "$.data.startBlock.pulseFactor");  //车辆特征系数
            StartBlockData.InstallTime = jsonData.GetToken<string>( "$.data.startBlock.firstInstallTime"); //初次安装日期
            StartBlockData.ReginTitle = jsonData.GetToken<string>( "$.data.startBlock.reginTitle");    //厂商许可编号
            StartBlockData.FileName = jsonData.GetToken<string>("$.data.startBlock.fileName");   //VDR数据文件名
            StartBlockData.FileCreateTime = jsonData.GetToken<string>("$.data.startBlock.fileCreateTime"); //数据文件生成时间
            StartBlockData.FileSize = jsonData.GetToken<string>("$.data.startBlock.fileSize");   //VDR数据文件大小，单位：B
            StartBlockData.FileDesc = jsonData.GetToken<string>("$.data.startBlock.fileDesc");   //VDR数据文件描述
            StartBlockData.MfShortName = jsonData.GetToken<string>("$.data.startBlock.mfShortName"); //生产厂商名称简写，ASCII码字符
            StartBlockData.PmShortName = jsonData.GetToken<string>("$.data.startBlock.pmShortName"); //产品型号简写，ASCII码字符
            StartBlockData.ProductSn = jsonData.GetToken<string>("$.data.startBlock.productSN"); //产品序列号，ASCII码字符
            StartBlockData.MfName = jsonData.GetToken<string>("$.data.startBlock.mfName");   //生产厂商或其认定检测单位名称
            StartBlockData.ProductModel = jsonData.GetToken<string>("$.data.startBlock.productModel");    //产品型号
            StartBlockData.ProductDate = jsonData.GetToken<string>("$.data.startBlock.date");   //生产日期
        }

        /// <summary>
        /// 加载起始块数据的表格
        /// </summary>
        /// <returns></returns>
        protected DataTable GetStartBlockDataTable()
        {
            // The table name and every header come from resource keys, so headers follow the UI
            // language. DataColumnCollection rejects duplicate names, so two keys that resolve to
            // the same text would throw here.
            DataTable table = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType22"));
            table.Columns.AddRange(new DataColumn[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_ReginTitle")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_FileName")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_FileCreateTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_FileSize")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_FileDesc")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_MfShortName")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_PmShortName")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_ProductSn")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_MfName")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_ProductModel")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_ProductDate")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_PlateNo")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_PlateType")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_VinCode")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_PulseFactor")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_InstallTime"))
            });
            //如果起始块数据不为空
            if (StartBlockData != null)
            {
                // Values are written by position, so index n must stay in step with the n-th
                // column added above. For example, index 11 holds PlateNo because the plate-number
                // header is the twelfth in the list. Reordering either list without the other puts
                // values under the wrong headers.
                var newRow = table.NewRow();
                newRow[0] = StartBlockData.ReginTitle;
                newRow[1] = StartBlockData.FileName;
                newRow[2] = StartBlockData.FileCreateTime;
                newRow[3] = StartBlockData.FileSize;
                newRow[4] = StartBlockData.FileDesc;
                newRow[5] = StartBlockData.MfShortName;
                newRow[6] = StartBlockData.PmShortName;
                newRow[7] = StartBlockData.ProductSn;
                newRow[8] = StartBlockData.MfName;
                newRow[9] = StartBlockData.ProductModel;
                newRow[10] = StartBlockData.ProductDate;
                newRow[11] = StartBlockData.PlateNo;
                newRow[12] = StartBlockData.PlateType;
                newRow[13] = StartBlockData.VinCode;
                newRow[14] = StartBlockData.PulseFactor;
                newRow[15] = StartBlockData.InstallTime;
                table.Rows.Add(newRow);
            }

            // If StartBlockData was set to null through the protected setter, the table still has
            // its sixteen columns but no rows.
            return table;
        }

        #endregion
    }
}
