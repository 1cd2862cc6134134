/// <summary>
/// Clears to black on every draw. Once Start records a time, the logo's value ramps from 0 to 1
/// between 0.067 and 1.83 s after it, and the progress bar's between 3.67 and 4.67 s.
/// </summary>
public sealed class TitleIntro {
    private Maybe<Time> DisappearingSince = MaybeHelper.None;

    public TitleIntro() {
    }

    public void Start(Time now) {
        DisappearingSince = now;
    }

    public void Draw(float elapsed) {
        SpriteBatch.ClearTarget(Color.Black);
        if (DisappearingSince.HasValue()) {
            var secs = (Time.Now() - DisappearingSince.GetValue()).ToSeconds();
            TitleScreen.DrawLogo(Utility.RatioClamp(secs, 0.06666667f, 1.8333334f, 0f, 1f));
            TitleScreen.DrawProgressBar(elapsed, Utility.RatioClamp(secs, 3.6666667f, 4.6666665f, 0f, 1f));
        }
    }
}
