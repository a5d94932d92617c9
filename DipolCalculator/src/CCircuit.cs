using System.Collections.Generic;

namespace DipolCalculator
{
    /// <summary>
    /// A circuit: the devices that CKLM and CKLM1 stamp into the node matrix.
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
