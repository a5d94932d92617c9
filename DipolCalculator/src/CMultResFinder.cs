/*
 * Holds a list of CResRow results together with an optional comment. The list starts empty and can
 * be replaced through Results, and the comment starts null.
 */
using System.Collections.Generic;

namespace DipolCalculator
{
    public class CMultResFinder
    {
        private IList<CResRow> _results;
        private string _comment=null;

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
            get { return _comment; }
            set { _comment = value; }
        }
    }
}
