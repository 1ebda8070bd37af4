namespace QUADETRA.QUADETRAProductUtils
{
	public static class ProductUtils
	{
		public static void ShowInviteView(string text, string gameId) { } // placeholder: issue [social]
	}
}
