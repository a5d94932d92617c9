/*
 * Serializable container for a list of result rows, a list of feeders and a free-text comment.
 */
using System;
using System.Collections.Generic;

namespace MultResFinder
{
    [Serializable]
    public class CMultResFinder
    {
        private IList<CResRow> _results;
        private IList<CFeeder> _feeders;

        private string _comment;

        /// <summary>
        /// Both lists start empty, so they are only null if a setter assigns null.
        /// </summary>
        public CMultResFinder()
        {
            _results = new List<CResRow>();
            _feeders = new List<CFeeder>();
        }

        public IList<CResRow> Results
        {
            get { return _results; }
            set { _results = value; }
        }

        public IList<CFeeder> Feeders
        {
            get { return _feeders; }
            set { _feeders = value; }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
    }
}
