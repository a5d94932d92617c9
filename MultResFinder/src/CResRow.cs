/*
 * One table row: N_Res, a dipole length, an OCF factor, a feeder length, and one text cell per dB_
 * property, each null until set.
 */
using System;

namespace MultResFinder
{
    [Serializable]
    public class CResRow
    {
        private int n;
        private double l_dipol;
        private double ocf;
        private double l_feeder;
        private string db_160 = null, db_80 = null, db_60 = null, db_40 = null, db_30 = null,
                       db_20 = null, db_17 = null, db_15 = null, db_12 = null, db_10 = null, db_6 = null;

        public int     N_Res      { get { return n; } set { n = value; } }
        public double l_Dipol    { get { return l_dipol; } set { l_dipol = value; } }
        public double     OCF        { get { return ocf; } set { ocf = value; } }
        public double l_1        
        { 
            get 
            {
                // OCF·l_Dipol is rounded to two decimals by formatting and parsing back in the
                // current culture; 0.33·20 = 6.6000000000000005 becomes 6.6. It has no backing
                // field, so serialization does not store it.
                return Convert.ToDouble((OCF * l_Dipol).ToString("0.##"));
            } 
        }
        public double l_Feeder   { get { return l_feeder; } set { l_feeder = value; } }

        public string dB_160 { get { return db_160; } set { db_160 = value; } }
        public string dB_80 { get { return db_80; } set { db_80 = value; } }
        public string dB_60 { get { return db_60; } set { db_60 = value; } }
        public string dB_40 { get { return db_40; } set { db_40 = value; } }
        public string dB_30 { get { return db_30; } set { db_30 = value; } }
        public string dB_20 { get { return db_20; } set { db_20 = value; } }
        public string dB_17 { get { return db_17; } set { db_17 = value; } }
        public string dB_15 { get { return db_15; } set { db_15 = value; } }
        public string dB_12 { get { return db_12; } set { db_12 = value; } }
        public string dB_10 { get { return db_10; } set { db_10 = value; } }
        public string dB_6 { get { return db_6; } set { db_6 = value; } }

        public CResRow()
        {
            
        }
    }
}
