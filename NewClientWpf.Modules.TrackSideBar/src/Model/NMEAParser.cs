/*
 * Reads an NMEA log file line by line and turns GGA and RMC sentences into NMEAGnssData records
 * added to a caller's list, while widening a caller-supplied time range. Parse dispatches each
 * line by its sentence tag. The GGA and RMC helpers each create and add a fresh record and hand it
 * back through a ref parameter, so a later TXT or GLL line fills in that latest record. Other
 * helpers turn DDMMYY and HHmmss fields into a DateTime and ddmm.mmmm coordinates into decimal
 * degrees, and fall back to defaults when a number does not parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    /// <summary>
    /// One parsed fix; Lat and Lng are signed decimal degrees, Speed is in km/h and RawData
    /// collects the source lines.
    /// </summary>
    public class NMEAGnssData
    {
        public int Index { get; set; }
        public DateTime GPSTime { get; set; }
        public DateTime LocalTime { get; set; }
        public bool GPSValid { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public double FixedLat { get; set; }
        public double FixedLng { get; set; }
        public double Altitude { get; set; }
        public double Speed { get; set; }
        public UInt16 Angle { get; set; }
        public int Satellite { get; set; }
        public string ANTStatus { get; set; }
        public string RawData { get; set; }
    }

    public class NMEAParser
    {
        /// <summary>
        /// Returns nDef whenever the text is not a valid int, so a blank field such as "" gives 0.
        /// </summary>
        public static int StrToIntDef(string str, int nDef = 0)
        {
            int tmp = nDef;
            if (int.TryParse(str, out tmp))
                return tmp;
            else
                return nDef;
        }

        /// <summary>
        /// NMEA numbers always use a dot, so they are read in the invariant culture whatever the
        /// locale.
        /// </summary>
        public static Double StrToDoubleDef(string str, Double nDef = 0.0)
        {
            Double tmp = nDef;
            if (Double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out tmp))
                return tmp;
            else
                return nDef;
        }

        /// <summary>
        /// Appends to Items and only ever widens dtMin and dtMax, so the caller seeds them first,
        /// for example dtMin with DateTime.MaxValue and dtMax with DateTime.MinValue. It returns
        /// true for any file that can be read, and errors from opening or reading propagate.
        /// </summary>
        public static Boolean Parse(string strFile, List<NMEAGnssData> Items, ref DateTime dtMin, ref DateTime dtMax)
        {
            // The file is decoded with the system's default ANSI code page, not UTF-8.
            using (StreamReader sr = new System.IO.StreamReader(strFile, Encoding.Default))
            {
                string sLine;
                string strLastGpsTime = "XX";
                NMEAGnssData gnss = null;
                Boolean hasData = false;
                while ((sLine = sr.ReadLine()) != null)
                {
                    if (sLine.IndexOf("$GNGGA") >= 0 || sLine.IndexOf("$GPGGA") >= 0 || sLine.IndexOf("$BDGGA") >= 0)
                    {
                        hasData = true;
                        ParseGNGGALine(sLine, Items, ref strLastGpsTime, ref gnss);
                    }
                    else if (sLine.IndexOf("$GNRMC") >= 0 || sLine.IndexOf("$GPRMC") >= 0 || sLine.IndexOf("$BDRMC") >= 0)
                    {
                        hasData = true;
                        ParseGNRMCLine(sLine, Items, ref strLastGpsTime, ref gnss);
                        // gnss is non-null only if a record exists; a shorter first RMC line
                        // (fewer than 10 fields) leaves it null and the line is skipped.
                        if (gnss == null)
                            continue;
                        // Only RMC records move the range. An RMC date shorter than six characters
                        // gives DateTime.MinValue, which then becomes dtMin.
                        if (gnss.GPSTime > dtMax)
                            dtMax = gnss.GPSTime;
                        if (gnss.GPSTime < dtMin)
                            dtMin = gnss.GPSTime;
                    }
                    else if (sLine.IndexOf("$GPGSV") >= 0)
                    {
                        ;
                    }
                    else
                    {
                        // A TXT or GLL line only counts right after GGA/RMC data and once a record
                        // exists, and it clears hasData, so only the first one after a fix
                        // completes the record.
                        if (hasData && gnss != null && sLine.IndexOf("$GPTXT") >= 0)
                        {
                            ParseGPTXTCLine(sLine, gnss);
                            gnss.Index = Items.Count + 1;
                            hasData = false;
                        }
                        else if (hasData && gnss != null && sLine.IndexOf("$GNGLL") >= 0)
                        {
                            gnss.Index = Items.Count + 1;
                            gnss.ANTStatus = " - ";
                            hasData = false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fields 7 and 9 are the satellite count and the altitude. A line with fewer than ten
        /// comma fields returns false and leaves Data and Items unchanged.
        /// </summary>
        public static Boolean ParseGNGGALine(string strLine, List<NMEAGnssData> Items, ref string strLastGpsTime, ref NMEAGnssData Data)
        {
            string[] values = strLine.Split(',');
            if (values.Length < 10)
                return false;
            strLastGpsTime = values[1];
            Data = new NMEAGnssData();
            Items.Add(Data);
            Data.Satellite = StrToIntDef(values[7]);
            Data.Altitude = StrToDoubleDef(values[9]);
            Data.RawData = strLine;
            return true;
        }

        public static Boolean ParseGNRMCLine(string strLine, List<NMEAGnssData> Items, ref string strLastGpsTime, ref NMEAGnssData Data)
        {
            // Like GGA, a line with fewer than ten fields returns false without adding a record.
            string[] values = strLine.Split(',');
            if (values.Length < 10)
                return false;
            strLastGpsTime = values[1];
            Data = new NMEAGnssData();
            Items.Add(Data);

            Data.GPSTime = ParseDateTime(values[9], values[1]); // DDMMYY, HHmmss.sss
            Data.GPSValid = values[2] == "A";
            if (Data.GPSValid)
            {
                Data.Lat = ParseLatLng(values[3], true);// A=HHmm.mmmm
                if (values[4] != "N") // N or S
                    Data.Lat *= -1.0;
                Data.Lng = ParseLatLng(values[5], false);// B=HHHmm.mmmm
                if (values[6] != "E") // W or E
                    Data.Lng *= -1.0;
                // Field 7 is in knots, and 1.852 converts it to km/h: 10 knots gives 18.52.
                Data.Speed = StrToDoubleDef(values[7]) * 1.852;
                // The cast drops any fraction, so a course of 123.9 becomes 123.
                Data.Angle = (UInt16)StrToDoubleDef(values[8]);
            }
            else
            {
                Data.Lat = 0.0;
                Data.Lng = 0.0;
                Data.Speed = 0.0;
                Data.Angle = 0;
            }

            // RawData starts out null on this new record, so it begins with " + " followed by the
            // line.
            Data.RawData += " + " + strLine;
            return true;
        }

        public static Boolean ParseGPTXTCLine(string strLine, NMEAGnssData Data)
        {
            // The line needs exactly one '='; all the text after it, including any trailing
            // checksum, becomes ANTStatus.
            string[] values = strLine.Split('=');
            if (values.Length != 2)
                return false;
            Data.ANTStatus = values[1];
            Data.RawData += " + " + strLine;
            return true;
        }

        public static Boolean ParseGPGSVCLine(string strLine, NMEAGnssData Data)
        {
            return true;
        }

        /// <summary>
        /// A date of 150324 with time 134137.000 gives 2024-03-15 13:41:37.000, and a time without
        /// a fraction, 134137, gives whole seconds. Years are always taken as 2000 to 2099.
        /// </summary>
        public static DateTime ParseDateTime(string strDate, string strTime)
        {
            if (strDate.Length < 6)
                return DateTime.MinValue;

            int nDay = StrToIntDef(strDate.Substring(0, 2));
            int nMonth = StrToIntDef(strDate.Substring(2, 2));
            int nYear = 2000 + StrToIntDef(strDate.Substring(4, 2));

            DateTime dtResult = DateTime.MinValue;

            string[] values = strTime.Split('.'); // 134137.000 or 134137
            // A time with more than one dot, or with nothing before the dot, returns
            // DateTime.MinValue. A whole part shorter than six characters makes Substring throw.
            if (values.Length > 2 || values[0].Length == 0)
                return dtResult;
            int nHour = StrToIntDef(values[0].Substring(0, 2));
            int nMinute = StrToIntDef(values[0].Substring(2, 2));
            int nSecond = StrToIntDef(values[0].Substring(4, 2));
            // The fraction is in parts of a second: ".5" is 500 ms and ".25" is 250 ms.
            int nMSecond = values.Length == 2 ? StrToIntDef(values[1].PadRight(3, '0').Substring(0, 3)) : 0;

            return new DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond, nMSecond);
        }

        /// <summary>
        /// The first two digits (three for longitude) are degrees and the rest are minutes:
        /// "3114.5000" gives 31 + 14.5/60 = 31.241667, and "12129.0000" gives 121.483333. Input
        /// shorter than the degree width makes Substring throw.
        /// </summary>
        public static Double ParseLatLng(string strData, Boolean isLat)
        {
            int nDegree = 0;
            Double nMin = 0.0;
            if (isLat)
            {
                nDegree = StrToIntDef(strData.Substring(0, 2));
                nMin = StrToDoubleDef(strData.Substring(2));
            }
            else
            {
                nDegree = StrToIntDef(strData.Substring(0, 3));
                nMin = StrToDoubleDef(strData.Substring(3));
            }
            return nDegree + nMin / 60.0;
        }
    }
}
