// Stand-in for the safety controller library's function blocks: the on-delay timer TON and the PLCopen emergency stop.
namespace __Functions
{
	/// <summary>
	/// No ET output here, unlike the IEC 61131-3 TON.
	/// </summary>
	public struct TON
	{
		public bool IN;
		public int PT;
		public bool Q;
		private bool running;
		private int startTime;

		public void __TON()
		{
			if (!this.IN)
			{
				this.running = false;
				this.Q = false;
				return;
			}
			if (!this.running)
			{
				this.running = true;
				this.startTime = Main.__timer;
			}
			this.Q = Main.__timer - this.startTime >= this.PT;
		}
	}

	/// <summary>
	/// No Ready, Error or DiagCode outputs here, unlike the PLCopen block.
	/// </summary>
	public struct SF_EmergencyStop_V1_00
	{
		public bool Activate;
		public bool S_EStopIn;
		public bool S_StartReset;
		public bool S_AutoReset;
		public bool Reset;
		public bool S_EStopOut;
		private bool started;
		private bool stoppedSinceStart;
		private bool resetBefore;

		public void __SF_EmergencyStop_V1_00()
		{
			bool resetRose = this.started & this.Reset & !this.resetBefore;
			this.resetBefore = this.Reset;
			if (!this.Activate)
			{
				this.started = false;
				this.stoppedSinceStart = false;
				this.S_EStopOut = false;
				return;
			}
			if (!this.S_EStopIn)
			{
				this.stoppedSinceStart = true;
				this.S_EStopOut = false;
			}
			else if (!this.started)
			{
				this.S_EStopOut = this.S_StartReset;
			}
			else if (!this.S_EStopOut)
			{
				this.S_EStopOut = resetRose | (this.stoppedSinceStart & this.S_AutoReset);
			}
			this.started = true;
		}
	}
}
