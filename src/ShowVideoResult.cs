/// <summary>
/// Three outcomes of showing a video: watched, not watched, or no ad loaded.
/// </summary>
public enum ShowVideoResult
{
	Watched,
	NotWatched,
	AdNotLoaded
}
