/*
 * Plays sound effects from packaged resources through a pool of seven media elements and streams
 * background tracks picked at random from a fixed table. PlaySound takes a free element from the
 * queue, and that element's MediaEnded handler returns it to the queue. StartRandomTrack stops
 * playback, picks a new row, shows a placeholder and arms a one-shot one-second timer. The timer
 * fires on a worker thread and posts to the captured UI context, which sets the stream source and
 * plays. The music's opened, failed and ended events drive a scrolling now-playing text, and the
 * ended event chains the next random track.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;

namespace Checkers.Client
{
	public partial class Jukebox : UserControl
	{
		public Jukebox()
		{
			InitializeComponent();

			// Captured here, so the constructor must run on the UI thread for OnTimer's Post to
			// reach it.
			mGuiThread = System.Threading.SynchronizationContext.Current;

			LayoutRoot.Children.Add(mSound);
			LayoutRoot.Children.Add(mMusic);

			mMusic.MediaEnded += new RoutedEventHandler(mMusic_MediaEnded);
			mMusic.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(mMusic_MediaFailed);
			mMusic.MediaOpened += new RoutedEventHandler(mMusic_MediaOpened);

			// tracker timer
			mTimer = new System.Threading.Timer(this.OnTimer, null, Timeout.Infinite, Timeout.Infinite);

			mSoundButton.Click += new RoutedEventHandler(mSoundButton_Click);
			mMusicButton.Click += new RoutedEventHandler(mMusicButton_Click);

			// Create seven sound MediaElement controls so we can play up to seven sounds simultaneously.
			for (uint index = 1; index < 8; ++index)
			{
				// Runs for index 1 through 7, giving seven elements. Each one goes into the queue
				// of free elements and also into the list, which the mute toggle uses to reach
				// them all.
				MediaElement mediaElement = new MediaElement();
				LayoutRoot.Children.Add(mediaElement);
				mSoundQueue.Enqueue(mediaElement);
				mSoundList.Add(mediaElement);
			}

			StartRandomTrack();
		}

		public void PlaySound(String soundName)
		{
			MediaElement mediaElement = null;

			// we need to queue up the sounds
			lock (mSoundQueue)
			{
				// When all seven elements are playing, the request is dropped.
				if (mSoundQueue.Count > 0)
				{
					mediaElement = mSoundQueue.Dequeue();
				}
			}

			// if there was one in the queue, play it
			if (mediaElement != null)
			{
				StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri("Data/Sounds/" + soundName, UriKind.Relative));
				// Attached for each play and detached in OnSoundEnded, so an element carries one
				// handler at a time.
				mediaElement.MediaEnded += new RoutedEventHandler(OnSoundEnded);
				mediaElement.SetSource(streamInfo.Stream);
			}
		}

		void OnSoundEnded(Object sender, RoutedEventArgs e)
		{
			MediaElement mediaElement = (MediaElement)sender;
			// Detaching before requeueing stops a later play from adding a second handler.
			mediaElement.MediaEnded -= OnSoundEnded;

			lock (mSoundQueue)
			{
				mSoundQueue.Enqueue(mediaElement);
			}
		}

		void mSoundButton_Click(Object sender, RoutedEventArgs e)
		{
			// Sound mute is kept in a field because it applies to seven elements, while music mute
			// reads mMusic.IsMuted directly.
			mSoundIsMuted = !mSoundIsMuted;
			mSoundMuteIcon.Visibility = mSoundIsMuted ? Visibility.Visible : Visibility.Collapsed;

			foreach (MediaElement mediaElement in mSoundList)
			{
				mediaElement.IsMuted = mSoundIsMuted;
			}
		}

		void mMusicButton_Click(Object sender, RoutedEventArgs e)
		{
			mMusic.IsMuted = !mMusic.IsMuted;
			mMusicMuteIcon.Visibility = mMusic.IsMuted ? Visibility.Visible : Visibility.Collapsed;
		}

		void mMusic_MediaOpened(Object sender, RoutedEventArgs e)
		{
			SetNowPlayingText(mTrackInfo);
		}

		void mMusic_MediaFailed(Object sender, ExceptionRoutedEventArgs e)
		{
			SetNowPlayingText("... failed to connect to music server ...");
		}

		void mMusic_MediaEnded(Object sender, RoutedEventArgs e)
		{
			SetNowPlayingText("");
			mMusic.Stop();
			StartRandomTrack();
		}

		private void OnTimer(Object sender)
		{
			// invoke GUI thread to update; keeps things simpler and centralized
			mGuiThread.Post(this.OnTimerDone, null);
		}

		private void OnTimerDone(Object sender)
		{
			try
			{
				// Column 1 of the track table supplies the stream id and column 0 the title.
				String source = "http://api.jamendo.com/get2/stream/track/redirect/?id=" + mTracks[mTrackNumber, 1];
				mMusic.Source = new Uri(source, UriKind.Absolute);

				// Stored here and shown only once MediaOpened fires.
				mTrackInfo = "Coding Music | Demo Artist | " + mTracks[mTrackNumber, 0];

				mMusic.Play();
			}
			catch
			{
			}
		}

		private void StartRandomTrack()
		{
			// Cancels any pending load so that the one-second delay starts over.
			mTimer.Change(Timeout.Infinite, Timeout.Infinite);
			mMusic.Stop();
			mScrollAnimation.Stop();

			// don't play the same track twice in a row
			int oldTrackNumber = mTrackNumber;

			// Rolls again until the row differs. Because mTrackNumber starts at 0, the first pick
			// is never row 0.
			do
			{
				mTrackNumber = mRandom.Next(mTracks.GetLength(0));
			}
			while (mTrackNumber == oldTrackNumber);

			// Shown 1-based, so row 3 displays "Track 4 ...".
			mNowPlaying.Text = "Track " + (mTrackNumber + 1) + " ...";

			// Due in 1000 ms with period 0, so the timer fires once.
			mTimer.Change(1000, 0);
		}

		private void SetNowPlayingText(String text)
		{
			mNowPlaying.Text = text;
			// Forces a layout pass so ActualWidth reflects the new text.
			mNowPlaying.UpdateLayout();
			double width = this.mNowPlaying.ActualWidth;
			double fullWidth = 100 + width;

			// lame hardcoded start next behind control, scroll out
			mScrollAnimation.Stop();
			mCanvasLeft.From = 100;
			mCanvasLeft.To = -width;
			double speed = 33;
			// The text travels from 100 to -width at 33 per second. A width of 230 gives 330 / 33
			// = 10 seconds.
			double elapsed = fullWidth * 1000 / speed;
			TimeSpan ts = new TimeSpan(0, 0, 0, 0, (int)elapsed);
			mCanvasLeft.Duration = ts;
			mScrollAnimation.Begin();
		}

		private void Play_Click(object sender, RoutedEventArgs e)
		{
			StartRandomTrack();

			// Only Stop and Next are available while music plays.
			Play.IsEnabled = false;
			Stop.IsEnabled = true;
			Next.IsEnabled = true;
		}

		private void Stop_Click(object sender, RoutedEventArgs e)
		{
			mTimer.Change(Timeout.Infinite, Timeout.Infinite);
			mMusic.Stop();
			mScrollAnimation.Stop();
			mNowPlaying.Text = "Stopped ...";

			Play.IsEnabled = true;
			Stop.IsEnabled = false;
			Next.IsEnabled = false;
		}

		private void Next_Click(object sender, RoutedEventArgs e)
		{
			StartRandomTrack();
		}

		/// <summary>
		/// Each row is a title and a stream id.
		/// </summary>
		private String[,] mTracks = 
		{
            { "coding in asm", "115992" },
            { "coding in c", "115993" },
			{ "coding in caml", "115994" },
			{ "coding in cpp", "115995" },
			{ "coding in d", "115996" },
			{ "coding in dotnet", "115997" },
			{ "coding in fortran", "115998" },
			{ "coding in java", "115999" },
			{ "coding in ada", "116007" },
			{ "coding in php", "116001" },
			{ "coding in perl", "116010" },
		};

		public SynchronizationContext mGuiThread;
		private Queue<MediaElement> mSoundQueue = new Queue<MediaElement>();
		private List<MediaElement> mSoundList = new List<MediaElement>();
		private bool mSoundIsMuted;
		private Random mRandom = new Random();
		private int mTrackNumber;
		private String mTrackInfo = "";
		private Timer mTimer;			// slight delay so we can show "Track 1 ..." before loading
		private MediaElement mSound = new MediaElement();
		private MediaElement mMusic = new MediaElement();
	}
}
