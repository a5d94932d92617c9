/*
 * Holds one result row: N_Res, l_Dipol, OCF, l_Feeder, and eleven dB_ strings, one for each band
 * from 160 down to 6. Every value is stored in a plain field, except l_1, which is computed from
 * two others.
 */
using System;

namespace DipolCalculator
{
    public class CResRow
    {
        //ergebnis
        private int iN_Res = 0;
        private double il_Dipol = 0.0;
        private double iOCF = 0.0;
        /// <summary>
        /// Computed on each read as OCF times l_Dipol, rounded to at most two decimals by
        /// formatting with "0.##" and parsing the text back. For example, OCF 0.333 and l_Dipol 41
        /// give 13.653, which reads as 13.65. Both steps use the current culture.
        /// </summary>
        public double l_1
        {
            get { return Convert.ToDouble((OCF*l_Dipol).ToString("0.##")); }
        }
        private double il_Feeder = 0.0;
        /// <summary>
        /// One string per band, left null until set.
        /// </summary>
        private string iB_160;
        private string iB_80;
        private string iB_60;
        private string iB_40;
        private string iB_30;
        private string iB_20;
        private string iB_17;
        private string iB_15;
        private string iB_12;
        private string iB_10;
        private string iB_6;


        public int N_Res
        {
            get { return iN_Res; }
            set { iN_Res = value; }
        }

        public double l_Dipol
        {
            get { return il_Dipol; }
            set { il_Dipol = value; }
        }
        public double OCF
        {
            get { return iOCF; }
            set { iOCF = value; }
        }

        public double l_Feeder
        {
            get { return il_Feeder; }
            set { il_Feeder = value; }
        }


        public string dB_160
        {
            get { return iB_160; }
            set { iB_160 = value; }
        }
        public string dB_80
        {
            get { return iB_80; }
            set { iB_80 = value; }
        }
        public string dB_60
        {
            get { return iB_60; }
            set { iB_60 = value; }
        }
        public string dB_40
        {
            get { return iB_40; }
            set { iB_40 = value; }
        }
        public string dB_30
        {
            get { return iB_30; }
            set { iB_30 = value; }
        }
        public string dB_20
        {
            get { return iB_20; }
            set { iB_20 = value; }
        }
        public string dB_17
        {
            get { return iB_17; }
            set { iB_17 = value; }
        }
        public string dB_15
        {
            get { return iB_15; }
            set { iB_15 = value; }
        }
        public string dB_12
        {
            get { return iB_12; }
            set { iB_12 = value; }
        }
        public string dB_10
        {
            get { return iB_10; }
            set { iB_10 = value; }
        }
        public string dB_6
        {
            get { return iB_6; }
            set { iB_6 = value; }
        }
    }
}
