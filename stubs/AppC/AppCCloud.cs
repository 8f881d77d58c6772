// Stand-in for appC cloud (appC's ad SDK): starting it does nothing; opening its ad view only counts, for the host's screen.
public class AppCCloud {
	public AdView Ad = new AdView();

	public AppCCloud Start(){ return this; }

	public class AdView {
		public static int openCount;

		public void OpenAdView(){ openCount++; }
	}
}
