using System.Collections.Generic;

namespace MultResFinder
{
    /// <summary>
    /// A circuit: the devices that CKLM stamps into the node matrix.
    /// </summary>
    public class CCircuit
    {
        public CCircuit()
        {
            _devices = new List<CDevice>();
        }

        private IList<CDevice> _devices;

        public IList<CDevice> Devices
        {
            get { return _devices; }
            set { _devices = value; }
        }
    }
}
