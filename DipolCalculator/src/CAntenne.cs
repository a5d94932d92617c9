/*
 * Holds one antenna's settings: eleven frequencies, each with a resistance, a reactance and a
 * flag, plus geometry values, feed options and editable lists of tuner and cable data. The
 * constructor sets every default and fills both lists with a built-in catalog of four tuners and
 * twelve cables. The pos* integers are read as indexes into these lists, so the order in which
 * entries are added matters. The class does not check any index against a list's length.
 */
using System;
using System.Collections.Generic;

namespace DipolCalculator
{
    /// <summary>
    /// Binary serialization through the runtime formatter writes every field, including both lists,
    /// so the element types held in those lists must also be serializable for it to succeed.
    /// </summary>
    [Serializable]
    public class CAntenne
    {
        private double _ra1;
        /// <summary>
        /// F1 through F11 read fields that are declared further down. C# allows members in any
        /// order, so this works.
        /// </summary>
        public double F1 { get => _f1; set => _f1 = value; }
        /// <summary>
        /// Only the getter rounds, to two decimals, and Math.Round defaults to rounding halves to
        /// even. The field keeps full precision, so a stored 50.126 reads back as 50.13 while
        /// 50.126 stays in memory and in serialized data.
        /// </summary>
        public double Ra1 { get => Math.Round(_ra1, 2); set => _ra1 = value; }
        /// <summary>
        /// The constructor never assigns the Xa fields, so every reactance starts at 0.
        /// </summary>
        private double _xa1;
        public double Xa1 { get => Math.Round(_xa1, 2); set => _xa1 = value; }
        private double _ra2;
        public double F2 { get => _f2; set => _f2 = value; }
        public double Ra2 { get => Math.Round(_ra2, 2); set => _ra2 = value; }
        private double _xa2;
        public double Xa2 { get => Math.Round(_xa2, 2); set => _xa2 = value; }
        private double _ra3;
        public double F3 { get => _f3; set => _f3 = value; }
        public double Ra3 { get => Math.Round(_ra3, 2); set => _ra3 = value; }
        private double _xa3;
        public double Xa3 { get => Math.Round(_xa3, 2); set => _xa3 = value; }

        private double _ra4;
        public double F4 { get => _f4; set => _f4 = value; }
        public double Ra4 { get => Math.Round(_ra4, 2); set => _ra4 = value; }
        private double _xa4;
        public double Xa4 { get => Math.Round(_xa4, 2); set => _xa4 = value; }
        private double _ra5;
        public double F5 { get => _f5; set => _f5 = value; }
        public double Ra5 { get => Math.Round(_ra5, 2); set => _ra5 = value; }
        private double _xa5;
        public double Xa5 { get => Math.Round(_xa5, 2); set => _xa5 = value; }
        private double _ra6;
        public double F6 { get => _f6; set => _f6 = value; }
        public double Ra6 { get => Math.Round(_ra6, 2); set => _ra6 = value; }
        private double _xa6;
        public double Xa6 { get => Math.Round(_xa6, 2); set => _xa6 = value; }

        private double _ra7;
        public double F7 { get => _f7; set => _f7 = value; }
        public double Ra7 { get => Math.Round(_ra7, 2); set => _ra7 = value; }
        private double _xa7;
        public double Xa7 { get => Math.Round(_xa7, 2); set => _xa7 = value; }
        private double _ra8;
        public double F8 { get => _f8; set => _f8 = value; }
        public double Ra8 { get => Math.Round(_ra8, 2); set => _ra8 = value; }
        private double _xa8;
        public double Xa8 { get => Math.Round(_xa8, 2); set => _xa8 = value; }
        private double _ra9;
        public double F9 { get => _f9; set => _f9 = value; }
        public double Ra9 { get => Math.Round(_ra9, 2); set => _ra9 = value; }
        private double _xa9;
        public double Xa9 { get => Math.Round(_xa9, 2); set => _xa9 = value; }

        private double _ra10;
        public double F10 { get => _f10; set => _f10 = value; }
        public double Ra10 { get => Math.Round(_ra10, 2); set => _ra10 = value; }
        private double _xa10;
        public double Xa10 { get => Math.Round(_xa10, 2); set => _xa10 = value; }
        private double _ra11;
        public double F11 { get => _f11; set => _f11 = value; }
        public double Ra11 { get => Math.Round(_ra11, 2); set => _ra11 = value; }
        private double _xa11;
        public double Xa11 { get => Math.Round(_xa11, 2); set => _xa11 = value; }


        /// <summary>
        /// The constructor creates both lists. After that, only the public properties at the end of
        /// the class can replace them.
        /// </summary>
        private IList<CTunerDat> _tunerDats;
        private IList<CCableDat> _cableDats;
        private string _name;
        public string Name { get => _name; set => _name = value; }
        private int _state;
        public int state { get => _state; set => _state = value; }
        private double _length;
        public double Length { get => _length; set => _length = value; }
        private double _d;
        public double d { get => _d; set => _d = value; }
        private double _ocf;
        public double ocf { get => _ocf; set => _ocf = value; }
        private string _version;
        public string version { get => _version; set => _version = value; }
        private double _vfd;
        public double vfd { get => _vfd; set => _vfd = value; }

        private bool _tunEin;
        public bool TunEin { get => _tunEin; set => _tunEin = value; }
        /// <summary>
        /// Like posBal, posFed and posAK below, posTun is a plain int with no bounds check. The
        /// constructor leaves it at 0, which selects the first tuner added, the one with every
        /// range set to zero.
        /// </summary>
        private int _posTun;
        //Position des Tuners in der Liste
        public int posTun { get => _posTun; set => _posTun = value; }
        private bool _bja;
        public bool Bja { get => _bja; set => _bja = value; }
        private double _lB;
        public double lB { get => _lB; set => _lB = value; }
        private int _posBal;
        public int posBal { get => _posBal; set => _posBal = value; }
        private double _lF;
        public double lF { get => _lF; set => _lF = value; }
        //Position der Kabeldaten in der Liste
        private int _posFed;
        public int posFed { get => _posFed; set => _posFed = value; }
        private bool _aKja;
        public bool AKja { get => _aKja; set => _aKja = value; }
        private double _lAK;
        public double lAK { get => _lAK; set => _lAK = value; }
        //Position der Kabeldaten in der Liste
        private int _posAK;
        public int posAK { get => _posAK; set => _posAK = value; }
        
        /// <summary>
        /// FCB1 through FCB11 pair by number with F1 through F11. The constructor turns them on or
        /// off one by one.
        /// </summary>
        private bool _fcb1;
        public bool FCB1 { get => _fcb1; set => _fcb1 = value; }
        private bool _fcb2;
        public bool FCB2 { get => _fcb2; set => _fcb2 = value; }
        private bool _fcb3;
        public bool FCB3 { get => _fcb3; set => _fcb3 = value; }
        private bool _fcb4;
        public bool FCB4 { get => _fcb4; set => _fcb4 = value; }
        private bool _fcb5;
        public bool FCB5 { get => _fcb5; set => _fcb5 = value; }
        private bool _fcb6;
        public bool FCB6 { get => _fcb6; set => _fcb6 = value; }
        private bool _fcb7;
        public bool FCB7 { get => _fcb7; set => _fcb7 = value; }
        private bool _fcb8;
        public bool FCB8 { get => _fcb8; set => _fcb8 = value; }
        private bool _fcb9;
        public bool FCB9 { get => _fcb9; set => _fcb9 = value; }
        private bool _fcb10;
        public bool FCB10 { get => _fcb10; set => _fcb10 = value; }
        private bool _fcb11;
        public bool FCB11 { get => _fcb11; set => _fcb11 = value; }
        


        private double _f1;
        private double _f2;
        private double _f3;
        private double _f4;
        private double _f5;
        private double _f6;
        private double _f7;
        private double _f8;
        private double _f9;
        private double _f10;
        private double _f11;
        /// <summary>
        /// Comment is not set in the constructor, so it stays null until a value is assigned.
        /// </summary>
        private string _comment;
        public string Comment { get => _comment; set => _comment = value; }

        /// <summary>
        /// Steps run in order: scalar defaults first, then the eleven frequencies, resistances and
        /// flags, then the tuner list, then the cable list. The position of each Add call fixes the
        /// index that the pos* fields refer to.
        /// </summary>
        public CAntenne()
        {
            ///<summary>
            /// initializes
            ///</summary>
            /// <Receive> alle Eigenschaften der Antennen
            // am Anfang ist immer eine neue Antenne --> daher alle Paramter auf Standardwerte
            Name = "Neue Antenne";
            _tunerDats = new List<CTunerDat>();
            _cableDats = new List<CCableDat>();
            d = 1.5;
            Length = 0;
            state = 0;
            ocf = 50;
            lF = 0;
            // Counting the cable entries from 0 in the order they are added below, index 8 is the
            // ninth entry, CQ553.
            posFed = 8;
            version = "5";
            vfd = 0.97;
            // These are the default frequencies F1 to F11, the same numbers the FCB flags and the
            // Ra/Xa values are paired with.
            F1 = 1.82;
            F2 = 3.65;
            F3 = 5.36;
            F4 = 7.1;
            F5 = 10.1;
            F6 = 14.15;
            F7 = 18.1;
            F8 = 21.1;
            F9 = 24.9;
            F10 = 28.5;
            F11 = 50.1;

            // Combined with the Xa values left at 0, each frequency starts with a purely resistive
            // 50.
            Ra1 = 50; Ra2 = 50; Ra3 = 50; Ra4 = 50; Ra5 = 50; Ra6 = 50; Ra7 = 50; Ra8 = 50; Ra9 = 50; Ra10 = 50; Ra11 = 50;

            // Here the flags for F3 (5.36), F7 (18.1), F9 (24.9) and F11 (50.1) start off, and the
            // other seven start on.
            FCB1 = true; FCB2 = true; FCB3 = false; FCB4 = true; FCB5 = true; FCB6 = true; FCB7 = false; FCB8 = true; FCB9 = false; FCB10 = true; FCB11 = false;
            // The tuner starts switched off. Bja and AKja, which go with the posBal and posAK
            // settings, start switched on.
            TunEin = false;
            Bja = true;
            AKja = true;

            // Tunerdaten
            CTunerDat ctd = new CTunerDat();
            // Each tuner entry gives a min, max and step for C1, L and C2, plus the coil and
            // capacitor quality QL and QC. This first entry sets all of them to zero.
            ctd.Name = "Idealer Tuner";
            ctd.C1min = 0;
            ctd.C1max = 0;
            ctd.dC1 = 0;
            ctd.Lmin = 0;
            ctd.Lmax = 0;
            ctd.dL = 0;
            ctd.C2min = 0;
            ctd.C2max = 0;
            ctd.dC2 = 0;
            ctd.QL = 0;
            ctd.QC = 0;
            _tunerDats.Add(ctd);

            ctd = new CTunerDat();
            // CCollins.setCollins sweeps L in the outer loop, C1 in the middle loop and C2 in the
            // inner loop, from each min up to its max by its step. For this entry that gives 64 C1
            // values (15, 115, … 6315), about 256 L values and 31 C2 values. That is roughly
            // 508,000 calls to getRFE, and each step added in floating point can shift a count by
            // one.
            ctd.Name = "SG230";
            ctd.C1min = 15;
            ctd.C1max = 6320;
            ctd.dC1 = 100;
            ctd.Lmin = 0.1;
            ctd.Lmax = 64;
            ctd.dL = 0.25;
            ctd.C2min = 15;
            ctd.C2max = 775;
            ctd.dC2 = 25;
            ctd.QL = 250;
            ctd.QC = 1000;
            _tunerDats.Add(ctd);

            ctd = new CTunerDat();
            // Because C2max (0) is below C2min (15), the innermost loop of setCollins never runs
            // for this entry, so it finds no setting. setLGlied reads only C2min, holds it fixed
            // on one side, and sweeps C1 on the other side in each of its two passes.
            ctd.Name = "LDG11MP";
            ctd.C1min = 15;
            ctd.C1max = 3840;
            ctd.dC1 = 15;
            ctd.Lmin = 0.1;
            ctd.Lmax = 25.6;
            ctd.dL = 0.1;
            ctd.C2min = 15;
            ctd.C2max = 0;
            ctd.dC2 = 0;
            ctd.QL = 250;
            ctd.QC = 1000;
            _tunerDats.Add(ctd);

            ctd = new CTunerDat();
            ctd.Name = "BX-1200";
            // symm is set only on this entry. The other three tuners leave it at its default.
            ctd.symm = true;
            ctd.C1min = 15;
            ctd.C1max = 4335;
            ctd.dC1 = 1.5;
            ctd.Lmin = 0.4;
            ctd.Lmax = 68.5;
            ctd.dL = 0.04;
            ctd.C2min = 15;
            ctd.C2max = 0;
            ctd.dC2 = 0;
            ctd.QL = 250;
            ctd.QC = 1000;
            ctd.Comment = "vereinfacht nach DX0ZZZ";
            _tunerDats.Add(ctd);

            //Kabeldaten

            CCableDat ccd = new CCableDat();
            // Each cable entry gives an impedance Zw, a velocity factor VF, and up to ten numbered
            // pairs of frequency Fn with loss dBn. Entries fill as many pairs as they have values
            // for, from one pair for the ladder line up to ten for the 300-ohm line. Pairs an
            // entry does not set keep CCableDat's own defaults.
            ccd.Name = "RG58";
            ccd.Zw = 50;
            ccd.VF = 0.66;
            ccd.F1 = 1;
            ccd.dB1 = 1.31;
            ccd.F2 = 10;
            ccd.dB2 = 4.6;
            ccd.F3 = 50;
            ccd.dB3 = 10.8;
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            ccd.Name = "RG213";
            ccd.Zw = 50;
            ccd.VF = 0.66;
            ccd.F1 = 1;
            ccd.dB1 = 0.66;
            ccd.F2 = 10;
            ccd.dB2 = 1.97;
            ccd.F3 = 50;
            ccd.dB3 = 5.25;
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            // The same name and values are added again at index 5 with only a different Comment,
            // so the list index, not the name, tells the two entries apart.
            ccd.Name = "Ltspr.-Kabel";
            ccd.Zw = 100;
            ccd.VF = 0.70;
            ccd.F1 = 10;
            ccd.dB1 = 13;
            ccd.Comment = "auch Netzleitung";
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            ccd.Name = "RG316U";
            ccd.Zw = 50;
            ccd.VF = 0.69;
            ccd.F1 = 10;
            ccd.dB1 = 8.5;
            ccd.F2 = 50;
            ccd.dB2 = 24.61;
            ccd.Comment = "AD=2,59mm";
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            ccd.Name = "RG174";
            ccd.Zw = 50;
            ccd.VF = 0.66;
            ccd.F1 = 1;
            ccd.dB1 = 6.23;
            ccd.F2 = 10;
            ccd.dB2 = 10.8;
            ccd.F3 = 50;
            ccd.dB3 = 19;
            ccd.Comment = "AD=";
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            ccd.Name = "Ltspr.-Kabel";
            ccd.Zw = 100;
            ccd.VF = 0.70;
            ccd.F1 = 10;
            ccd.dB1 = 13;
            ccd.Comment = "auch 2 Teflon-Drähte";
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            ccd.Name = "RG62";
            ccd.Zw = 93;
            ccd.VF = 0.83;
            ccd.F1 = 1;
            ccd.dB1 = 0.9;
            ccd.F2 = 10;
            ccd.dB2 = 2.8;
            ccd.Comment = "AD=6,2mm";
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            // This is a single-point entry: one loss figure at 10, with impedance 600 and VF 0.95.
            ccd.Name = "Hühnerleiter 600";
            ccd.Zw = 600;
            ccd.VF = 0.95;
            ccd.F1 = 10;
            ccd.dB1 = 0.16;
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            // Nine pairs, from 3.5 up to 50, with loss rising from 0.63 to 1.57.
            ccd.Name = "CQ553";
            ccd.Zw = 392;
            ccd.VF = 0.89;
            ccd.F1 = 3.5;
            ccd.dB1 = 0.63;
            ccd.F2 = 7;
            ccd.dB2 = 0.68;
            ccd.F3 = 10.1;
            ccd.dB3 = 0.74;
            ccd.F4 = 14;
            ccd.dB4 = 0.82;
            ccd.F5 = 18.1;
            ccd.dB5 = 0.9;
            ccd.F6 = 21;
            ccd.dB6 = 0.96;
            ccd.F7 = 24.9;
            ccd.dB7 = 1.05;
            ccd.F8 = 28;
            ccd.dB8 = 1.11;
            ccd.F9 = 50;
            ccd.dB9 = 1.57;
            ccd.Comment = "DX0YYY, FA11/16";
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            ccd.Name = "300Ohm Bandltg.";
            ccd.Zw = 289;
            ccd.VF = 0.795;
            ccd.F1 = 1.85;
            ccd.dB1 = 0.46;
            ccd.F2 = 3.5;
            ccd.dB2 = 0.64;
            ccd.F3 = 7;
            ccd.dB3 = 0.9;
            ccd.F4 = 10.1;
            ccd.dB4 = 1.08;
            ccd.F5 = 14;
            ccd.dB5 = 1.27;
            ccd.F6 = 18.1;
            ccd.dB6 = 1.45;
            ccd.F7 = 21;
            ccd.dB7 = 1.56;
            ccd.F8 = 24.9;
            ccd.dB8 = 1.70;
            ccd.F9 = 28;
            ccd.dB9 = 1.8;
            ccd.F10 = 50;
            ccd.dB10 = 2.4;
            ccd.Comment = "DX0YYY, FA11/16";
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            // Pairs 4 to 10 here repeat the frequency points of the neighbouring entries, after a
            // first group of pairs at 10, 100 and 500.
            ccd.Name = "Aircell 7";
            ccd.Zw = 50;
            ccd.VF = 0.83;
            ccd.F1 = 10;
            ccd.dB1 = 1.6;
            ccd.F2 = 100;
            ccd.dB2 = 6.28;
            ccd.F3 = 500;
            ccd.dB3 = 14.72;
            ccd.F4 = 10.1;
            ccd.dB4 = 1.09;
            ccd.F5 = 14;
            ccd.dB5 = 1.29;
            ccd.F6 = 18.1;
            ccd.dB6 = 1.47;
            ccd.F7 = 21;
            ccd.dB7 = 1.58;
            ccd.F8 = 24.9;
            ccd.dB8 = 1.73;
            ccd.F9 = 28;
            ccd.dB9 = 1.83;
            ccd.F10 = 50;
            ccd.dB10 = 2.46;
            ccd.Comment = "DX0YYY, FA11/16";
            _cableDats.Add(ccd);

            ccd = new CCableDat();
            // This is the twelfth and last default cable, index 11. Its loss values from F3 on
            // match the Aircell 7 pairs 4 to 10 one for one.
            ccd.Name = "CQ562";
            ccd.Zw = 285;
            ccd.VF = 0.813;
            ccd.F1 = 1.85;
            ccd.dB1 = 0.46;
            ccd.F2 = 3.5;
            ccd.dB2 = 0.64;
            ccd.F3 = 7;
            ccd.dB3 = 0.91;
            ccd.F4 = 10.1;
            ccd.dB4 = 1.09;
            ccd.F5 = 14;
            ccd.dB5 = 1.29;
            ccd.F6 = 18.1;
            ccd.dB6 = 1.47;
            ccd.F7 = 21;
            ccd.dB7 = 1.58;
            ccd.F8 = 24.9;
            ccd.dB8 = 1.73;
            ccd.F9 = 28;
            ccd.dB9 = 1.83;
            ccd.F10 = 50;
            ccd.dB10 = 2.46;
            ccd.Comment = "DX0YYY, FA11/16";
            _cableDats.Add(ccd);

        }
        /// <summary>
        /// The setter swaps in the caller's list as given, so the built-in catalog from the
        /// constructor is dropped. A null is stored unchanged, and any posTun set earlier is then
        /// read against the new list.
        /// </summary>
        public IList<CTunerDat> TunerDats
        {
            get { return _tunerDats; }
            set { _tunerDats = value; }
        }

        /// <summary>
        /// This works the same way as TunerDats. Any posFed or posAK must still fit the length of
        /// the replacement list.
        /// </summary>
        public IList<CCableDat> CableDats
        {
            get { return _cableDats; }
            set { _cableDats = value; }
        }
    }
}
