using System.Collections.Generic;

namespace DipolCalculator
{
    public class CMultResFinder
    {
        private IList<CResRow> _results;
        private string dz=null;

        public CMultResFinder()
        {
            _results = new List<CResRow>();
        }

        public IList<CResRow> Results
        {
            get { return _results; }
            set { _results = value; }
        }


        public  string Comment
        {
            get { return dz; }
            set { dz = value; }
        }
    }
}
