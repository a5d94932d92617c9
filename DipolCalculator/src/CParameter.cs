/*
 * A named numeric value with an optional comment; CSchema builds these to carry each device's
 * values, such as Zw, lf, VF and dbm.
 */
namespace DipolCalculator
{
    public class CParameter
    {
        private string pName;

        public string PName
        {
            get { return pName; }
            set { pName = value; }
        }
        /// <summary>
        /// Defaults to 0, but the constructor always overwrites it.
        /// </summary>
        private double pValue = 0;

        public double PValue
        {
            get { return pValue; }
            set { pValue = value; }
        }

        /// <summary>
        /// Stays null unless set, because the constructor leaves it out.
        /// </summary>
        private string comment;

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        

        
        /// <summary>
        /// Constructor with name = nam and value = val
        /// </summary>
        /// <param name="nam">Name</param>
        /// <param name="val">Value</param>
        public CParameter(string nam, double val)
        {
            PName = nam;
            PValue = val;
        }
    }
}
