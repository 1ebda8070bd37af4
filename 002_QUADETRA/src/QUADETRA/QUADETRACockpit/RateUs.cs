namespace QUADETRA.QUADETRACockpit
{
	public static class RateUs
	{
		public static void Activate() { } // placeholder: issue [social]
	}
}
