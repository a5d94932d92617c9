using System.Drawing;

namespace DipolCalculator
{
	/// <summary>
	/// Zeichnet das Schaltbild für die Antenne
	/// </summary>
	public static class CDrawSchema
	{
		// ======================================
		//
		// diverse Routinen zum Zeichnen definieren

		#region Draw Routines

		private static void dwh(int x1, int x2, int y) // Draw h-Wire from x1 to x2 at y
		{
			CDrawPlus.drawWire(x1,y,x2,y,1, 2, g);
		} // end dwh


		private static void dwv (int x, int y1, int y2) // Draw v-Wire from y1 to y2 at x
		{
			CDrawPlus.drawWire(x,y1,x,y2,1,2,g);
		} // end dwv
		#endregion

		#region drawElements


		private static void drawCommon (CAntenne ant) // Draw the common lowest Line
		{
			Font fn = new Font("Arial",8);
			Brush br = new SolidBrush(Color.Black);
			// erst mal die grafischen Elemente und Verbindungen
			CDrawPlus.drawDevice("RG",20,80,"E",1,2,g);
			// A positive Length draws a dipole at the load end; zero length means the feed ends in
			// a dummy load instead.
			if(ant.Length>0) CDrawPlus.drawDevice("DIP",540,80,"E",1,2,g);
			else CDrawPlus.drawDevice("ZA",540,80,"E",1,2,g);
			dwh (20, 60, 40);
			dwh (20, 60, 120);
			dwh (490, 540, 40);
			dwh (490, 540, 120);
			g.DrawString ("PA(50Ohm)", fn, br, 5, 20);
			string txt= "";
			if(ant.Length==0)
			{
				txt = "Dummy(50Ohm)";
				g.DrawString(txt,fn,br,440,20);
			}
			else
			{
				// Only ocf of exactly 50 (centre fed) or below 50 get a label; a value above 50
				// leaves the antenna unlabelled.
				if(ant.ocf==50)
				{
					// Centre-fed label shows each leg, e.g. Length 40 gives "Dipol (2x20m)".
					txt = "Dipol (2x"+(ant.Length/2).ToString()+"m)";
					g.DrawString(txt,fn,br,480,15);
				}
				if(ant.ocf<50)
				{
					txt = "OCF-Dipol "+ant.Length.ToString()+"m "+ant.ocf.ToString()+"%";
					g.DrawString(txt,fn,br,465,15);
				}
			}
			g.DrawString ("Ra+jXa", fn, br, 510, 130);
			g.DrawString ("SWR", fn, br, 25, 130);
			g.DrawString ("Re+jXe", fn, br, 150, 130);
			fn.Dispose();
			br.Dispose();
		} // end drawCommon

		private static void drawTuner (CTunerDat ctd) // Draw Tuner
		{
			Font fn = new Font("Arial",8);
			Brush br = new SolidBrush(Color.Black);
			// erst mal die grafischen Elemente und Verbindungen
			if(ant.TunEin) // Tuner im Weg
			{
				CDrawPlus.drawDevice("C",60,80,"N",1,2,g);
				CDrawPlus.drawDevice("L",100,40,"E",1,2,g);
				CDrawPlus.drawDevice("C",140,80,"N",1,2,g);
				dwh (140,150,40);
				dwv(60,40,60);
				dwv(60,100,120);
				dwv(140,40,60);
				dwv(140,100,120);
				string txt = "Tuner ("+ctd.Name+")";
				g.DrawString(txt, fn, br, 55,8);
				g.DrawString("C1", fn, br, 40,55);
				g.DrawString("C2", fn, br, 142,55);
				// An unbalanced tuner has one coil in the top line; a symmetric tuner splits it
				// into two L/2 coils, one in each line.
				if(!ctd.symm)
				{
					g.DrawString("L", fn, br, 95,40);
					dwh (60,170,120);
				}
				else
				{
					CDrawPlus.drawDevice("L",100,120,"E",1,2,g);
					dwh (140,170,120);
					g.DrawString("L/2", fn, br, 92,42);
					g.DrawString("L/2", fn, br, 92,95);
				} // end einzelner Induktivities
			}
			else // Tuner gebridged
			{
				dwh(60,150,40);
				dwh(60,170,120);
			} // end Tuner gebridged
			fn.Dispose();
			br.Dispose();
		} // end drawTuner

		#region Koaxialkabel

		private static void drawFeederLabels(string txt, int x0, CCableDat cfd)
		{
			Font fn = new Font("Arial",8);
			Brush br = new SolidBrush(Color.Black);
			int y0 = 0;
			int y = 10;
			txt = txt+" ("+cfd.Name+")";
			g.DrawString(txt,fn,br,x0+10,y0);
			g.DrawString("Zw = "+cfd.Zw.ToString()+"Ω",fn,br,x0+10,y);
			g.DrawString("VF = "+cfd.VF.ToString(),fn,br,x0+10,y+12);
			// getDBm(10) is scaled by 100 so the label reads per 100 m at 10 MHz, e.g. 0.012
			// becomes "1.2dB/100m(10Mc)".
			double db = cfd.getDBm(10)*100;
			g.DrawString(db.ToString("#0.0#")+"dB/100m(10Mc)",fn,br,x0+10,y+24);
			fn.Dispose();
			br.Dispose();
		} // end drawFeederLabels
		

		private static void drawFeeder(CCableDat cfd)
		{
			Font fn = new Font("Arial",8);
			Brush br = new SolidBrush(Color.Black);
			CDrawPlus.drawDevice("BK",430,80,"E",1,2,g);
			drawFeederLabels("Feeder",365,cfd);
			dwv (490, 40, 60);
			dwv (490, 100, 120);
			dwv (370, 40, 60);
			dwv (370, 100, 120);
			string txt = ant.lF+"m";
			g.DrawString(txt,fn,br,420,90);
			fn.Dispose();
			br.Dispose();
		} // end Feeder
		#endregion
		#region Balun
		private static void drawBalunLabels(string txt, int x0, CCableDat cbd, string btyp)
		{
			Font fn = new Font("Arial",8);
			Brush br = new SolidBrush(Color.Black);
			int y0 = 0;
			int y = 10;
			txt = txt+" ("+cbd.Name+")";
			g.DrawString(txt,fn,br,x0+40,y0);
			g.DrawString("Zw = "+cbd.Zw.ToString()+"Ω   "+len,fn,br,x0+40,y);
			fn.Dispose();
			br.Dispose();
		} // end drawBalunLabels

		/// <summary>
		/// Shared between drawBalun, drawAK and drawBalunLabels; it holds whatever length string
		/// was set last, so labels show the length of the cable drawn most recently.
		/// </summary>
		private static string len = "";

		/// <summary>
		/// Zeichnet einen Balun inkl. Balunkabel
		/// </summary>
		/// <param name="cbd"> Balunkabel</param>
		private static void drawBalun(CCableDat cbd)
		{
			Font fn = new Font("Arial",10);
			Brush br = new SolidBrush(Color.Black);
			string btyp = "";
			// Without a balun the lines are bridged straight through from 270 to 370.
			if(ant.Bja)
			{
				btyp = "1:1";
				len = ant.lB.ToString("0.#")+"m";
				CDrawPlus.drawDevice("B",310,80,"E",1,2,g);
				dwh (370, 350, 40);
				dwh (370, 350, 120);
				g.DrawString(btyp, fn, br, 300, 70);
				drawBalunLabels("Balun",235,cbd,btyp);
			}
			else // kein Balun
			{
				dwh (270, 370, 40);
				dwh (270, 370, 120);
			} // end kein Balun
			fn.Dispose();
			br.Dispose();
		} // end drawBalun
		#endregion
		#region Ants

		/// <summary>
		/// Zeichnet die Anschlusskabel
		/// </summary>
		/// <param name="cbd">Kabeldaten</param>
		private static void drawAK(CCableDat cbd)
		{
			Font fn = new Font("Arial",10);
			Brush br = new SolidBrush(Color.Black);
			string btyp = "";
            if (ant.AKja)
            {
                len = ant.lAK.ToString("0.#") + "m";
                CDrawPlus.drawDevice("KK", 210, 40, "E", 1, 2, g);
                dwh(170, 270, 120);
                dwv(210, 60, 120);
                // btyp is always empty here, so this draws an empty string.
                g.DrawString(btyp, fn, br, 180, 70);
                drawBalunLabels("Anschlusskabel", 113, cbd, btyp);
            } // end AKs
            else
			{
				dwh(150,270,40);
				dwh(170,270,120);
			} // end kein Balun
			fn.Dispose();
			br.Dispose();
		} // end drawAK
		#endregion
		#endregion

		/// <summary>
		/// Zeichnet das komplette Schaltbild
		/// </summary>
		/// <param name="_g">Grafikobjekt</param>
		/// <param name="_ant">Antennendaten</param>
		public static void drawCircuit(Graphics _g, CAntenne _ant) 
		{
			// All helpers draw through the static g and ant fields, so these two assignments must
			// come before any draw call; the class is not reentrant across concurrent calls.
			g = _g;
            ant = _ant; // Holt das Antennenobject global zur Verfügung
			// Holt sich die Kabelindices etc.

			posBal = _ant.posBal;
			posAK = _ant.posAK;
			posTun = _ant.posTun;
			posFed = _ant.posFed;

			// The four indices come straight from the antenna object; an out-of-range posTun,
			// posBal, posFed or posAK throws here before anything is drawn.
			CTunerDat ct = _ant.TunerDats[posTun];
			CCableDat cb = _ant.CableDats[posBal];
			CCableDat cf = _ant.CableDats[posFed];
			CCableDat ca = _ant.CableDats[posAK];
			drawCommon(ant);
			drawTuner(ct);
			// drawBalun must run before drawAK only for its own label: both write the shared
			// static len, and drawAK overwrites it when the connecting cable is present.
			drawBalun(cb);
			drawFeeder (cf);
			drawAK (ca);
		} // end drawCircuit

		private static Graphics g = null;
		private static int posBal = 0;
		private static int posAK = 0;
		private static int posTun = 0;
		private static int posFed = 0;
		private static CAntenne ant = null;
	}
}
