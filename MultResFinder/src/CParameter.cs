/*
 * A named double with an optional comment, attached to devices by CSchema. CKLM reads these values
 * by position, never by PName.
 */
using System;

namespace MultResFinder
{
    public class CParameter
    {
        private string pName;
        private double pValue;
        private string comment;

        public String PName
        {
            get { return pName; }
            set { pName = value; }
        }

        public double PValue
        {
            get { return pValue; }
            set { pValue = value; }
        }

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public CParameter(string nam, double val)
        {
            PName = nam;
            PValue = val;
        }
    }
}
