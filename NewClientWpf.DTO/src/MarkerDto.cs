/*
 * Converts map-marker records between native structs, the app's MarkerModel and the
 * MarkerJsonModel used for JSON. Fixed structs are read field by field. The extended form is read
 * from a raw pointer: ConvertExDto and ConvertExDtoJson marshal the GPSMapMarkerEx_S header, then
 * GetLngAndLats walks the coordinate pairs stored right after it and turns them into comma-joined
 * longitude and latitude strings. For marker type 10 the converters also fill Radius. The JSON
 * converters add a tab-type name from CommonHelper and a status text built from the remark and
 * that name.
 */
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NewClientWpf.DTO
{
    public static class MarkerDto
    {
        /// <summary>
        /// 地图打点数据转换
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static MarkerModel ConvertDto(GPSMapMarker_S entity)
        {
            // Coordinates are taken from the struct's szJingDu and szWeiDu unchanged, whereas the
            // extended form rebuilds them from the trailing coordinate pairs.
            var model = new MarkerModel
            {
                MarkerId = (uint)entity.nID,
                TabType = entity.nType,
                MarkerType = entity.nMarkerType,
                MarkerTypeDesc = entity.szRemark,
                MapType = (int)entity.nMapType,
                MarkerName = entity.szName,
                Longitude = entity.szJingDu,
                Latitude = entity.szWeiDu,
                MarkerColor = entity.szColor
            };
            // Only marker type 10 gets a radius, taken here from nExtinguisherNum; for other types
            // Radius keeps its default.
            if (entity.nMarkerType == 10)
            {
                model.Radius = (uint)entity.nExtinguisherNum;
            }
            return model;
        }

        /// <summary>
        /// pData must point at a GPSMapMarkerEx_S immediately followed by nLngLatCount GPSLngLat_S
        /// entries, because GetLngAndLats reads past the header through the same pointer.
        /// </summary>
        public static MarkerModel ConvertExDto(IntPtr pData)
        {
            var entity = pData.IntPtrToStruct<GPSMapMarkerEx_S>();
            // Coordinates start as empty strings, and they are still empty at the end when the
            // marker has no coordinate pairs.
            var model = new MarkerModel()
            {
                Longitude = "",
                Latitude = ""
            };
            model.MarkerId = (uint)entity.nID;
            model.TabType = entity.nType;
            model.MarkerType = entity.nMarkerType;
            model.MarkerTypeDesc = CommonHelper.GetStringFromBytes(entity.szRemark);
            model.MapType = (int)entity.nMapType;
            model.MarkerName = CommonHelper.GetStringFromBytes(entity.szName);
            model.MarkerColor = CommonHelper.GetStringFromBytes(entity.szColor);
            model.ZoomLevel = (int)entity.ucMapZoomLevel;
            // ZoomMapType comes from the same nMapType field as MapType.
            model.ZoomMapType = (int)entity.nMapType;
            if (entity.nMarkerType == 10)
            {
                // A positive nRadius wins, otherwise nExtinguisherNum is used: nRadius 0 with
                // nExtinguisherNum 50 gives Radius 50.
                model.Radius = entity.nRadius > 0 ? entity.nRadius : entity.nExtinguisherNum;
            }
            var lngs = string.Empty;
            var lats = string.Empty;
            GetLngAndLats(pData, entity.nLngLatCount, ref lngs, ref lats);
            model.Latitude = lats;
            model.Longitude = lngs;
            return model;
        }

        public static MarkerModel ConvertDto(GPSMapLine_S entity)
        {
            // Reuses the marker conversion for the embedded Marker, then replaces its coordinates
            // with the line's own szJingDu and szWeiDu.
            var model = ConvertDto(entity.Marker);
            model.Longitude = entity.szJingDu;
            model.Latitude = entity.szWeiDu;
            return model;
        }

        /// <summary>
        /// The status text is built from the model's MarkerTypeDesc and the looked-up tab-type
        /// name, and AllowUserShared is not set here.
        /// </summary>
        public static MarkerJsonModel ConvertOtJson(MarkerModel entity)
        {
            return new MarkerJsonModel()
            {
                MarkerId = entity.MarkerId,
                TabType = entity.TabType,
                MarkerType = entity.MarkerType,
                MarkerDesc = entity.MarkerTypeDesc,
                MarkerName = entity.MarkerName,
                Longitude = entity.Longitude,
                Latitude = entity.Latitude,
                MarkerColor = entity.MarkerColor,
                Radius = entity.Radius,
                ZoomLevel = entity.ZoomLevel,
                ZoomMapType = entity.ZoomMapType,
                TabTypeDesc = CommonHelper.GetTabTypeName(entity.TabType),
                StatusDesc = CommonHelper.GenerateMarkerStatusDesc(entity.MarkerTypeDesc, CommonHelper.GetTabTypeName(entity.TabType))
            };
        }

        public static MarkerJsonModel ConvertDtoJson(GPSMapMarker_S entity)
        {
            var json = new MarkerJsonModel();
            json.MarkerId = (uint)entity.nID;
            json.TabType = entity.nType;
            json.MarkerType = entity.nMarkerType;
            json.MarkerDesc = entity.szRemark;
            json.MarkerName = entity.szName;
            json.Longitude = entity.szJingDu;
            json.Latitude = entity.szWeiDu;
            json.MarkerColor = entity.szColor;
            // Sharing is true only when bShare is exactly 1, so any other value, such as 2, gives
            // false.
            json.AllowUserShared = entity.bShare == 1;
            json.TabTypeDesc = CommonHelper.GetTabTypeName(entity.nType);
            json.StatusDesc = CommonHelper.GenerateMarkerStatusDesc(entity.szRemark, CommonHelper.GetTabTypeName(entity.nType));
            if (entity.nMarkerType == 10)
            {
                json.Radius = (uint)entity.nExtinguisherNum;
            }
            return json;
        }

        /// <summary>
        /// The same pointer layout rule applies as in ConvertExDto, and the remark bytes are
        /// decoded twice: once for MarkerDesc and once for the status text.
        /// </summary>
        public static MarkerJsonModel ConvertExDtoJson(IntPtr pData)
        {
            var entity = pData.IntPtrToStruct<GPSMapMarkerEx_S>();
            var json = new MarkerJsonModel();
            json.MarkerId = (uint)entity.nID;
            json.TabType = entity.nType;
            json.MarkerType = entity.nMarkerType;
            json.MarkerDesc = CommonHelper.GetStringFromBytes(entity.szRemark);
            json.MarkerName = CommonHelper.GetStringFromBytes(entity.szName);
            json.MarkerColor = CommonHelper.GetStringFromBytes(entity.szColor);
            json.AllowUserShared = entity.bShare == 1;
            json.TabTypeDesc = CommonHelper.GetTabTypeName(entity.nType);
            json.ZoomLevel = (int)entity.ucMapZoomLevel;
            json.ZoomMapType = (int)entity.nMapType;
            json.StatusDesc = CommonHelper.GenerateMarkerStatusDesc(CommonHelper.GetStringFromBytes(entity.szRemark),
                CommonHelper.GetTabTypeName(entity.nType));
            if (entity.nMarkerType == 10)
            {
                json.Radius = entity.nRadius > 0 ? entity.nRadius : entity.nExtinguisherNum;
            }
            var lngs = string.Empty;
            var lats = string.Empty;
            GetLngAndLats(pData, entity.nLngLatCount, ref lngs, ref lats);
            json.Latitude = lats;
            json.Longitude = lngs;
            return json;
        }

        /// <summary>
        /// Callers set lngs and lats to empty strings beforehand, and those are the values they
        /// keep when lngLatCount is 0.
        /// </summary>
        unsafe private static void GetLngAndLats(IntPtr pData, uint lngLatCount, ref string lngs, ref string lats)
        {
            if (lngLatCount == 0)
            {
                return;
            }
            var lngList = new List<string>();
            var latsList = new List<string>();
            // The first pair starts at a byte offset equal to the marshalled size of
            // GPSMapMarkerEx_S, and lngLatPtr++ moves forward one GPSLngLat_S per pair.
            var lngLatPtr = (GPSLngLat_S*)((byte*)pData.ToPointer() + Marshal.SizeOf<GPSMapMarkerEx_S>());
            for (var i = 0; i < lngLatCount; i++)
            {
                // The format string becomes "{0:F6}", so 114.0579 is written as "114.057900". Each
                // value goes through ReplaceCommaToDot before the values are joined with ','.
                lngList.Add(string.Format("{0:F" + 6 + "}", lngLatPtr->Lng).ReplaceCommaToDot());
                latsList.Add(string.Format("{0:F" + 6 + "}", lngLatPtr->Lat).ReplaceCommaToDot());
                lngLatPtr++;
            }
            lngs = lngList.JoinTogether(',');
            lats = latsList.JoinTogether(',');
        }
    }
}
