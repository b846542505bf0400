namespace EasyControllerWin
{
    /// <summary>
    /// Class used to store settings for mux (use all antennas, different gpo settings).
    /// </summary>
	public class MuxSettings
	{
		public const int N_RFOut = 16;
		public const int N_SELECTOR = 2;

		private bool[] RFOutsActive;
		private int[] Aux;

		/// <summary>
		/// Stores the caller's arrays as given, so Set calls change them too. Their lengths are not
		/// checked against N_RFOut or N_SELECTOR.
		/// </summary>
		public MuxSettings( bool[] RFSelected, int[] gpo_selectors )
		{
			RFOutsActive = RFSelected;
			Aux = gpo_selectors;
		}

		public bool GetRFOut(int i)
		{
			return RFOutsActive[i];
		}

		public void SetRFOut(int i, bool val)
		{
			RFOutsActive[i] = val;		
		}

		public int GetAux(int i)
		{
			return Aux[i];
		}

		public void SetAux(int i, int val)
		{
			Aux[i] = val;
		}

		/// <summary>
		/// CTOR
		/// </summary>
		public MuxSettings()
		{
			RFOutsActive = new bool[N_RFOut];
			Aux = new int[N_SELECTOR];
			for (int i = 0; i < N_RFOut; i++)
			{
				RFOutsActive[i] = false;
			}

			// By default selector i maps to value i, giving {0, 1}.
			for (int i = 0; i < N_SELECTOR; i++)
			{
				Aux[i] = i;
			}

		}

	}
}
