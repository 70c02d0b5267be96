using System;

/// <summary>
/// Handle of a PersistentCoroutine timer. A new timer is stopped: Start runs it. It counts game
/// time (scaled) or real time, and lives across scene loads until it is closed.
/// </summary>
public class PCT
{
	private readonly Action callback;
	private readonly Func<bool> poll;
	private readonly PCTType type;
	private readonly bool realTime;

	private float interval;
	private float elapsed;
	private bool enabled;
	private bool paused;
	private bool closed;

	/// <summary>
	/// A timer that runs callback once Elapsed reaches interval (poll is null), or one that calls
	/// poll every interval until it answers true (callback is null).
	/// </summary>
	internal PCT(float interval, Action callback, Func<bool> poll, PCTType type, bool realTime)
	{
		this.interval = interval;
		this.callback = callback;
		this.poll = poll;
		this.type = type;
		this.realTime = realTime;
	}

	/// <summary>
	/// Seconds between start and firing (between calls for a polling timer).
	/// </summary>
	public float Interval
	{
		get { return interval; }
	}

	/// <summary>
	/// Seconds counted since the timer (re)started; kept while paused.
	/// </summary>
	public float Elapsed
	{
		get { return elapsed; }
	}

	/// <summary>
	/// True from Start or Restart until the timer is stopped, fires or closes; a paused timer
	/// stays enabled.
	/// </summary>
	public bool Enabled
	{
		get { return enabled; }
	}

	/// <summary>
	/// Runs the timer: resumes a paused one, or starts a stopped one from zero.
	/// </summary>
	public void Start()
	{
		if (closed)
			return;
		if (!enabled)
		{
			enabled = true;
			elapsed = 0f;
		}
		paused = false;
		PersistentCoroutine.Track(this);
	}

	/// <summary>
	/// Holds the count where it is; Start resumes it.
	/// </summary>
	public void Pause()
	{
		if (enabled)
			paused = true;
	}

	/// <summary>
	/// Runs the timer again from zero.
	/// </summary>
	public void Restart()
	{
		if (closed)
			return;
		enabled = true;
		paused = false;
		elapsed = 0f;
		PersistentCoroutine.Track(this);
	}

	/// <summary>
	/// Stops the timer and clears its count; Start or Restart runs it again.
	/// </summary>
	public void Stop()
	{
		enabled = false;
		paused = false;
		elapsed = 0f;
	}

	/// <summary>
	/// Stops the timer for good; later calls do nothing.
	/// </summary>
	public void Close()
	{
		Stop();
		closed = true;
	}

	/// <summary>
	/// Advances the count by one frame and fires when the interval is reached.
	/// </summary>
	internal void Tick()
	{
		if (closed || !enabled || paused)
			return;
		elapsed += TimeManager.DeltaTime(!realTime);
		if (elapsed < interval)
			return;

		if (poll != null)
		{
			// A polling timer starts counting the next interval before it asks.
			elapsed = 0f;
			if (poll())
				Fired();
		}
		else
		{
			Fired();
			callback();
		}
	}

	/// <summary>
	/// Once closes the timer; Idle stops it, waiting for Start or Restart.
	/// </summary>
	private void Fired()
	{
		if (type == PCTType.Once)
			Close();
		else
			Stop();
	}
}
