/*
 * Drives a WPF MediaElement as a playback engine. Play tears down any previous element, checks the
 * URL, reports state to the owner, builds the element on demand inside a native stack layout and
 * sets its Source. The element enters the visual tree only once the layout's renderer has a child,
 * either on a SizeChanged event or at once if the layout already has a width. It is then placed on
 * a Canvas, and MyLayout2 positions it in device-independent units. Element events report
 * buffering, opening and failure back to the owner and the back API. Volume and pause state live
 * in fields, so volume survives recreating the element, while pause state, position and duration
 * are reset on every Play.
 */
using System;
using System.Collections.Generic;

namespace PriroRel.WPF.PlaybackEngines.MP
{
    class WpfMediaPlayerImp : CPC.Engines.MP.BaseUIPlayerImplementation, BaseEngineCP.IMyLayoutInterface
    {
        /// <summary>
        /// Created once and kept through DestroyMediaPlayer, so later InitMediaPlayer calls reuse
        /// it instead of attaching another view to the panel.
        /// </summary>
        private PriroRel.MyViews.NativeStackLayout _StackLayout;

        /// <summary>
        /// Null whenever no player exists. intIsInited and most public methods test it first, and
        /// DestroyMediaPlayer sets it back to null.
        /// </summary>
        private System.Windows.Controls.MediaElement _MediaElement;
        /// <summary>
        /// Created in _StackLayout_SizeChanged as the content of the renderer's first child.
        /// MyLayout2 sets the element's absolute position in its coordinates.
        /// </summary>
        private System.Windows.Controls.Canvas _Canvas;

        /// <summary>
        /// Records the last requested pause state. intPause toggles it, and intNavChangePosition
        /// reads it to decide whether to resume after seeking.
        /// </summary>
        private bool _Paused;

        private BaseEngineCP.IMySurfaceEvents _MySurfaceEvents;
        /// <summary>
        /// True once the current element sits on the Canvas. It is reset for each new element so
        /// the size handler inserts that element exactly once.
        /// </summary>
        private bool _bAdded;

        /// <summary>
        /// -1 means no volume has been requested yet. Any other value is applied to each newly
        /// created element in InitMediaPlayer.
        /// </summary>
        private float _LastVolume = -1.0f;
        /// <summary>
        /// Refreshed by SafeGetDurationHelper and set back to zero at the start of every Play,
        /// together with the position below.
        /// </summary>
        private TimeSpan _LastDuration = TimeSpan.Zero;
        private TimeSpan _LastPosition = TimeSpan.Zero;

        public override bool intIsInited()
        {
            return _MediaElement != null;
        }

        internal WpfMediaPlayerImp(IMediaPlayerImpOwner own)
            : base(own)
        {
        }

        private void InitMediaPlayer()
        {
            // Takes the same instance lock as destroy, reset and surface teardown, so creating the
            // element cannot interleave with them.
            lock (this)
            {
                // While an element exists, further calls do nothing.
                if (_MediaElement == null)
                {
                    CPC.Engines.Log.WriteLine("MP.new MediaPlayer");

                    if (_VideoPanelOfPlayer != null)
                    {
                        if (_StackLayout == null)
                        {
                            _StackLayout = new MyViews.NativeStackLayout(false);
                            _StackLayout.SizeChanged += _StackLayout_SizeChanged;
                            _VideoPanelOfPlayer.IVideoPanelOfPlayer_OnPlayerEngineConnect_AddView(_StackLayout, this);
                        }
                    }

                    // Clears the terminated flag that DestroyMediaPlayer and ResetPlayer set,
                    // marking the new element as live.
                    _bTerminated = false;
                    _MediaElement = new System.Windows.Controls.MediaElement();
                    _MediaElement.MediaOpened += _MediaElement_MediaOpened;
                    _MediaElement.MediaEnded += _MediaElement_MediaEnded;
                    _MediaElement.MediaFailed += _MediaElement_MediaFailed;
                    _MediaElement.MouseDown += _MediaElement_PointerPressed;
                    _MediaElement.BufferingStarted += _MediaElement_BufferingStarted;
                    _MediaElement.BufferingEnded += _MediaElement_BufferingEnded;

                    // A fresh element is not in the visual tree yet, so the size handler must
                    // insert it again.
                    _bAdded = false;
                    if (_LastVolume >= 0)
                    {
                        _MediaElement.Volume = _LastVolume;
                    }

                    // If the layout already has a size, the handler is called directly so the
                    // element is inserted without waiting for another size change.
                    if (_StackLayout != null && _StackLayout.Width > 0)
                    {
                        _StackLayout_SizeChanged(null, null);
                    }
                }
            }
        }

        private void _MediaElement_PointerPressed(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Leaving the mouse event unhandled lets it keep routing to the containing elements.
            e.Handled = false;
        }

        /// <summary>
        /// Takes a pixel rectangle (left, top, right, bottom) and converts it to DIP for the
        /// Canvas. For example, l=100, t=50, r=740, b=410 sizes the element from 640×360 pixels and
        /// places it at the DIP equivalent of (100, 50). The zoom, update, foreground and shift
        /// arguments are not used here.
        /// </summary>
        public void MyLayout2(int l, int t, int r, int b, float zoom, bool forceUpdate, bool needToForegroundInWPF, int shiftX, int shiftY)
        {
            if (_MediaElement != null)
            {
                _MediaElement.Width = CPC.UI.DisplayState.PixelsToDip(r - l);
                _MediaElement.Height = CPC.UI.DisplayState.PixelsToDip(b - t);

                System.Windows.Controls.Canvas.SetLeft(_MediaElement, CPC.UI.DisplayState.PixelsToDip(l));
                System.Windows.Controls.Canvas.SetTop( _MediaElement, CPC.UI.DisplayState.PixelsToDip(t));
            }
        }

        public void SetGraphID(BaseEngine.GraphID graphID)
        {
        }

        public void SetMySurfaceEventsReceiver(BaseEngineCP.IMySurfaceEvents receiver)
        {
            _MySurfaceEvents = receiver;
        }

        public BaseEngineCP.IMySurfaceEvents GetMySurfaceEventsReceiver()
        {
            return _MySurfaceEvents;
        }

        public void BeforeDestroy()
        {
        }

        public BaseEngineCP.MySurfaceWrapper ResendOfSurface()
        {
            return null;
        }

        public bool IsOpenGLSurface()
        {
            return false;
        }

        void _MediaElement_MediaEnded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        void _MediaElement_MediaFailed(object sender, System.Windows.ExceptionRoutedEventArgs e)
        {
            if (e.ErrorException != null)
            {
                if (e.ErrorException.Message != null)
                {
                    // see also https://msdn.microsoft.com/en-us/library/windows/apps/hh973298.aspx
                    if (e.ErrorException.Message.IndexOf("MF_MEDIA_ENGINE_ERR_SRC_NOT_SUPPORTED") >= 0)
                    {
                        MediaPlayerImpOwner.IMediaPlayerImpOwner_SetState(false, BaseEngine.ENetworkConnectionStatus.PlayerFormatNotSupported, 0);
                        return;
                    }

                    if (e.ErrorException.Message.IndexOf("MF_MEDIA_ENGINE_ERR_DECODE") >= 0)
                    {
                        MediaPlayerImpOwner.IMediaPlayerImpOwner_SetState(false, BaseEngine.ENetworkConnectionStatus.PlayerFormatNotSupported, 0);
                        return;
                    }

                    if (e.ErrorException.Message.IndexOf("MF_MEDIA_ENGINE_ERR_NETWORK") >= 0)
                    {
                        MediaPlayerImpOwner.IMediaPlayerImpOwner_SetErrorFromProvider(CPC.Loc.g.GetString("Network error"));
                        return;
                    }

                    if (e.ErrorException.Message.IndexOf("MF_MEDIA_ENGINE_ERR_ENCRYPTED") >= 0)
                    {
                        MediaPlayerImpOwner.IMediaPlayerImpOwner_SetState(false, BaseEngine.ENetworkConnectionStatus.PlayerFormatNotSupported, 0);
                        return;
                    }


                    MediaPlayerImpOwner.IMediaPlayerImpOwner_SetErrorFromProvider(e.ErrorException.Message);
                    return;
                }
            }

            MediaPlayerImpOwner.IMediaPlayerImpOwner_SetErrorFromProvider("Error! NULL");
        }

        void _MediaElement_MediaOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            // Sends the element's natural frame size and the forced ratio captured in Play to the
            // back API for the current graph.
            EngineWrapper.ProgEngine.EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoVideoSize(BaseEngine.GraphID.Current(), _MediaElement.NaturalVideoWidth, _MediaElement.NaturalVideoHeight, _AutoRatio, false);
        }

        void _StackLayout_SizeChanged(object sender, EventArgs e)
        {
            // Called both from SizeChanged and directly from InitMediaPlayer with null arguments.
            // It does its work only once per element, and only after the renderer's control has at
            // least one child.
            NativeViews.NativeStackLayoutRenderer renderer = (NativeViews.NativeStackLayoutRenderer)Xamarin.Forms.Platform.WPF.Platform.GetRenderer(_StackLayout);

            if (_MediaElement != null && (!_bAdded) && renderer.Control.Children.Count > 0)
            {
                // A Canvas lets MyLayout2 place the element with absolute Left/Top values.
                _Canvas = new System.Windows.Controls.Canvas();

                System.Windows.Controls.ContentControl cc = (System.Windows.Controls.ContentControl)renderer.Control.Children[0];
                cc.Content = _Canvas;
                cc.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                cc.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                _Canvas.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                _Canvas.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                
                // Starts at full screen size until MyLayout2 supplies the real rectangle.
                _MediaElement.Width = CPC.UI.DisplayState.ScreenWidthDip;
                _MediaElement.Height = CPC.UI.DisplayState.ScreenHeightDip;

                _MediaElement.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                _MediaElement.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                _bAdded = true;

                _Canvas.Children.Add(_MediaElement);

                // Tells the back API that the output is attached, once the element is in the tree.
                EngineWrapper.ProgEngine.EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoAfterInitPlayback(BaseEngine.GraphID.Current());
            }
        }

        private void PlayUrl(string url)
        {
            // Throws for a string that is not a valid URI. Play catches that and reports "Format
            // not supported".
            _MediaElement.Source = new System.Uri(url);
        }

        /// <summary>
        /// Stops playback without destroying the element, under the instance lock.
        /// </summary>
        protected void BeforeNewSetChannel()
        {
            lock (this)
            {
                if (_MediaElement != null)
                {
                    _MediaElement.Stop();
                }
            }
        }

        /// <summary>
        /// When true, Play destroys and recreates the element on every channel change. When false,
        /// Play only stops the existing element through ResetPlayer.
        /// </summary>
        static bool DESTROY_EVERY_SET_CHANNEL = true;

        /// <summary>
        /// With forRestart true and no element, the call only logs. Otherwise it stops the player,
        /// disconnects the panel, detaches the element's handlers, clears the renderer's content
        /// and drops the element. The stack layout stays for reuse.
        /// </summary>
        public override void DestroyMediaPlayer(string debugSource, bool forRestart)
        {
            CPC.Engines.Log.WriteLine("MP.DestroyMediaPlayer - " + debugSource);

            lock (this)
            {
                if (!(_MediaElement == null && forRestart))
                {
                    _bTerminated = true;
                    ResetPlayer();

                    CPC.Engines.Log.g_EngineLog.WriteLine("MP.RCB");

                    if (_VideoPanelOfPlayer != null)
                    {
                        _VideoPanelOfPlayer.IVideoPanelOfPlayer_OnPlayerEngineDisconnect();
                    }

                    if (_MediaElement != null)
                    {
                        CPC.Engines.Log.g_EngineLog.WriteLineNoEOF("MP.Dispose MediaPlayer ");
                        _MediaElement.MediaOpened -= _MediaElement_MediaOpened;
                        _MediaElement.MediaFailed -= _MediaElement_MediaFailed;
                        _MediaElement.MediaEnded -= _MediaElement_MediaEnded;
                        _MediaElement.BufferingStarted -= _MediaElement_BufferingStarted;
                        _MediaElement.BufferingEnded -= _MediaElement_BufferingEnded;
                        // Each stage has its own try, so a failing Stop does not stop the content
                        // from being cleared or the reference from being dropped.
                        try
                        {
                            CPC.Engines.Log.Write("MP.1" + (_MediaElement == null ? "0" : "1"));
                            try
                            {
                                MyStop();
                                CPC.Engines.Log.Write(" a+" + (_MediaElement == null ? "0" : "1"));
                            }
                            catch (Exception ex)
                            {
                                CPC.Engines.Log.WriteLine("MP.Crash in MediaPlayer.Stop " + ex.Message);
                            }

                            CPC.Engines.Log.Write(" b" + (_MediaElement == null ? "0" : "1"));
                            try
                            {
                                NativeViews.NativeStackLayoutRenderer renderer = (NativeViews.NativeStackLayoutRenderer)Xamarin.Forms.Platform.WPF.Platform.GetRenderer(_StackLayout);
                                // Setting the first child's content to null removes the Canvas
                                // from the visual tree, and the element with it.
                                if (renderer != null)
                                {
                                    ((System.Windows.Controls.ContentControl)renderer.Control.Children[0]).Content = null;
                                }
                            }
                            catch (Exception ex)
                            {
                                CPC.Engines.Log.WriteLine("MP.Crash in MediaPlayer.Dispose " + ex.Message);
                            }


                            CPC.Engines.Log.Write("MP.2");
                            // From here intIsInited is false, so the next Play builds a new
                            // element.
                            _MediaElement = null;
                        }
                        catch
                        {
                            CPC.Engines.Log.WriteLine("MP.?");
                        }
                    }
                }
            }

            CPC.Engines.Log.Write("MP.OK\r\n");
        }

        /// <summary>
        /// Buffering events go straight to the owner as PlaybackBufferingBegin/End states with a
        /// zero argument.
        /// </summary>
        void _MediaElement_BufferingEnded(object sender, System.Windows.RoutedEventArgs e)
        {
            MediaPlayerImpOwner.IMediaPlayerImpOwner_SetState(true, BaseEngine.ENetworkConnectionStatus.PlaybackBufferingEnd, 0);
        }

        void _MediaElement_BufferingStarted(object sender, System.Windows.RoutedEventArgs e)
        {
            MediaPlayerImpOwner.IMediaPlayerImpOwner_SetState(true, BaseEngine.ENetworkConnectionStatus.PlaybackBufferingBegin, 0);
        }

        /// <summary>
        /// Marks the player terminated and stops the element if one exists. Unlike
        /// DestroyMediaPlayer, it keeps the element for reuse.
        /// </summary>
        void ResetPlayer()
        {
            CPC.Engines.Log.WriteLine("MP.ResetPlayer");
            _bTerminated = true;

            lock (this)
            {
                if (_MediaElement != null)
                {
                    try
                    {
                        MyStop();
                        CPC.Engines.Log.WriteLine("MP.After stop");
                    }
                    catch (Exception ex2)
                    {
                        CPC.Engines.Log.WriteLine("MP.Crash in MediaPlayer.Stop " + ex2.Message);
                    }
                }
            }
        }

        /// <summary>
        /// One lock object shared by every instance, guarding the static buffering end time.
        /// </summary>
        static object _Sync = new object();

        /// <summary>
        /// MinValue while buffering is under way or before it has ever ended. OnBufferingEnd stores
        /// the UTC time buffering finished.
        /// </summary>
        static DateTime _EndBufferingTime = DateTime.MinValue;

        internal void OnBufferingBegin()
        {
            lock (_Sync)
            {
                _EndBufferingTime = DateTime.MinValue;
                MediaPlayerImpOwner.IMediaPlayerImpOwner_SetState(true, BaseEngine.ENetworkConnectionStatus.PlaybackBufferingBegin, 0);
            }
        }

        internal static void OnBufferingEnd()
        {
            lock (_Sync)
            {
                _EndBufferingTime = DateTime.UtcNow;
            }
        }

        public override void MPStop()
        {
            if (_MediaElement != null)
            {
                MyStop();
            }
        }

        /// <summary>
        /// Callers check that the element is not null first. Errors from Stop are logged and
        /// swallowed.
        /// </summary>
        void MyStop()
        {
            try
            {
                _MediaElement.Stop();
            }
            catch (Exception ex)
            {
                CPC.Engines.Log.WriteLine("MPStop " + ex.Message);
            }
        }

        public override void DoMute(bool mute)
        {
        }

        /// <summary>
        /// The flag is updated even if the call throws, so it records the request rather than the
        /// outcome. DoPlay below follows the same rule.
        /// </summary>
        public override void DoPause()
        {
            if (intIsInited())
            {
                try
                {
                    _MediaElement.Pause();
                }
                catch (Exception exc)
                {
                    CPC.Engines.Log.WriteLine("DoPause " + exc.Message);
                }

                _Paused = true;
            }
        }

        public override void DoPlay()
        {
            if (intIsInited())
            {
                try
                {
                    _MediaElement.Play();
                }
                catch (Exception exc)
                {
                    CPC.Engines.Log.WriteLine("DoPlay " + exc.Message);
                }

                _Paused = false;
            }
        }

        /// <summary>
        /// Toggles between playing and paused and returns the new paused state. From playing it
        /// pauses and returns true; from paused it plays and returns false. With no element it
        /// returns false, and the flag flips even if the call throws.
        /// </summary>
        public override bool intPause()
        {
            if (intIsInited())
            {
                try
                {
                    if (_Paused)
                    {
                        _MediaElement.Play();
                    }
                    else
                    {
                        _MediaElement.Pause();
                    }
                }
                catch (Exception exc)
                {
                    CPC.Engines.Log.WriteLine("Pause " + _Paused.ToString() + " " + exc.Message);
                }

                _Paused = !_Paused;
                return _Paused;
            }

            return false;
        }
        public override bool Play(PlayParams p)
        {
            if (DESTROY_EVERY_SET_CHANNEL)
            {
                DestroyMediaPlayer("Play", true);
            }
            else
            {
                ResetPlayer();
            }

            // Read on each call, so MediaOpened passes the forced ratio that is current for this
            // channel.
            _AutoRatio = CPC.Customization.Manager.Current.GetForceRatio();
            _Paused = false;
            _LastDuration = System.TimeSpan.Zero;
            _LastPosition = System.TimeSpan.Zero;


            string url = p.GetFixedUrl();
            // An unreadable URL that equals the delayed placeholder is reported as Playing and
            // succeeds. Any other unreadable URL is rejected as PlayerFormatNotSupported and
            // returns false.
            if (!BaseTypes.Channel.IsReadableUrl(url))
            {
                if (BaseTypes.Channel.GetDelayedUrl() == url)
                {
                    MediaPlayerImpOwner.IMediaPlayerImpOwner_SetState(true, BaseEngine.ENetworkConnectionStatus.Playing, 0);
                    return true;
                }

                MediaPlayerImpOwner.IMediaPlayerImpOwner_SetState(true, BaseEngine.ENetworkConnectionStatus.PlayerFormatNotSupported, 0);
                return false;
            }

            // An empty URL reports CannotStartPlaying but still returns true.
            if (string.IsNullOrEmpty(url))
            {
                MediaPlayerImpOwner.IMediaPlayerImpOwner_SetState(true, BaseEngine.ENetworkConnectionStatus.CannotStartPlaying, 0);
                return true;
            }

            MediaPlayerImpOwner.IMediaPlayerImpOwner_SetState(true, BaseEngine.ENetworkConnectionStatus.PlayerOpen, 0);

            // Kept as the engine start time for the time-shift status.
            _LastSetChannelTime = System.DateTime.UtcNow;
            // Initialization and source errors reach the owner as "Format not supported". Play
            // still returns true, so callers learn the outcome through the owner rather than the
            // return value.
            try
            {
                InitMediaPlayer();
            }
            catch (Exception ex)
            {
                CPC.Engines.Log.WriteLine("MP.Init Error: " + ex.Message);
                MediaPlayerImpOwner.IMediaPlayerImpOwner_SetErrorFromProvider(CPC.Loc.g.GetString("Format not supported"));
            }

            CPC.Engines.Log.WriteLine("MP.SetDataSource");
            try
            {
                if (Tools.MyUrl.IsLocalFile(url))
                {
                    if (url.Length >= 8 && url.Substring(0, 7) == "file://")
                    {
                        url = url.Substring(7);
                    }
                }

                PlayUrl(url);
            }
            catch (Exception ex)
            {
                CPC.Engines.Log.WriteLine("MP.SetDataSource Error: " + ex.Message);
                MediaPlayerImpOwner.IMediaPlayerImpOwner_SetErrorFromProvider(CPC.Loc.g.GetString("Format not supported"));
            }

            
            return true;
        }

        public override void SetSurface(BaseEngineCP.MySurfaceWrapper s, bool possibleForStartPlayStatus, string debugStr)
        {
        }

        /// <summary>
        /// Removes the stack layout from the panel and leaves the element itself alone.
        /// </summary>
        public override void OnDestroySurface()
        {
            lock (this)
            {
                if (_VideoPanelOfPlayer != null)
                {
                    _VideoPanelOfPlayer.IVideoPanelOfPlayer_OnPlayerEngineDisconnect_RemoveView(_StackLayout);
                }
            }
        }

        public override void SetVolume(float volume)
        {
            // Stored first, so a volume set before the element exists is applied when
            // InitMediaPlayer creates it.
            _LastVolume = volume;
            if (intIsInited())
            {
                if (CPC.Engines.Log.g_EngineLog.IsLogEnabled)
                {
                    CPC.Engines.Log.WriteLine("MP.SetVolume " + volume.ToString());
                }

                _MediaElement.Volume = volume;
            }
        }

        public override BaseEngineCP.IEqualizerImplementation GetOrCreateEqualizer(bool force, out bool isPossibleNow)
        {
            isPossibleNow = false;
            return null;
        }

        public override BaseEngine.MediaProperties intGetMediaInfo()
        {
            // Without an element the properties keep their defaults. Audio is reported as one
            // stream or none, based on HasAudio.
            BaseEngine.MediaProperties p = new BaseEngine.MediaProperties();
            if (intIsInited())
            {
                p.m_Width = _MediaElement.NaturalVideoWidth;
                p.m_Height = _MediaElement.NaturalVideoHeight;
                p.m_AudioStreams = _MediaElement.HasAudio ? 1 : 0;
            }
            return p;
        }

        public override List<BaseEngineCP.StreamItem> intGetTracks(BaseTypes.Channel ch, bool needAudio, out int current)
        {
            current = -1;
            List<BaseEngineCP.StreamItem> list = new List<BaseEngineCP.StreamItem>();
            if (needAudio == false)
            {
                return list;
            }

            return list;
        }

        public override bool SetSubtitlesTrack(BaseEngineCP.StreamItem item)
        {
            return true;
        }
        public override void intUpdateTimeShiftStatus(ref BaseEngine.TimeShiftStatus tss)
        {
            intUpdateTimeShiftStatus2(tss);
        }

        /// <summary>
        /// Refreshes the cached position and duration from the element and keeps the previous
        /// position if reading it throws. A duration that is not a time span (a live stream, or
        /// one not yet known) counts as TimeSpan.MaxValue, which becomes -1 second so it fails the
        /// positive-duration test. When an event is given, it is signalled after the fields are
        /// updated, for a waiting caller.
        /// </summary>
        void SafeGetDurationHelper(System.Threading.ManualResetEvent ev)
        {
            System.TimeSpan duration = System.TimeSpan.Zero;
            try
            {
                _LastPosition = _MediaElement.Position;
                System.Windows.Duration d = _MediaElement.NaturalDuration;
                duration = d.HasTimeSpan ? d.TimeSpan : TimeSpan.MaxValue;
            }
            catch (Exception)
            {
            }
            if (duration == TimeSpan.MaxValue)
            {
                duration = TimeSpan.FromSeconds(-1);
            }

            _LastDuration = duration;
            if (ev != null)
            {
                ev.Set();
            }
        }

        /// <summary>
        /// Refreshes synchronously, with no event, then returns the cached duration and position.
        /// </summary>
        System.TimeSpan SafeGetDuration(out TimeSpan position)
        {
            SafeGetDurationHelper(null);
            position = _LastPosition;
            return _LastDuration;
        }

        /// <summary>
        /// Defaults the type to NotAvailable. When the duration is positive, it builds a wall-clock
        /// window: begin is now minus position, and end is begin plus duration. For position 30 s
        /// and duration 120 s at time T, begin is T−30 s and end is T+90 s. Negative positions
        /// count as 0, and read errors are ignored.
        /// </summary>
        public void intUpdateTimeShiftStatus2(BaseEngine.TimeShiftStatus tss)
        {
            if (tss == null)
            {
                return;
            }
            try
            {
                tss.m_Type = BaseEngine.EPlaybackType.NotAvailable;
                if (intIsInited())
                {
                    try
                    {
                        TimeSpan position;
                        TimeSpan duration = SafeGetDuration(out position);

                        if (duration > TimeSpan.Zero)
                        {
                            double durationMsec = duration.TotalMilliseconds;

                            if (durationMsec > 0)
                            {
                                double presentMsec = position.TotalMilliseconds;
                                if (presentMsec < 0)
                                {
                                    presentMsec = 0;
                                }
                                tss.m_UtcEngineStartTime = _LastSetChannelTime;
                                tss.m_UtcViewTime = System.DateTime.UtcNow;
                                tss.m_UtcBeginTime = tss.m_UtcViewTime - TimeSpan.FromMilliseconds(presentMsec);
                                tss.m_UtcEndTime = tss.m_UtcBeginTime + TimeSpan.FromMilliseconds(durationMsec);
                                tss.m_BufferUsedPercent = 100;
                            }
                            else
                            {
                                tss.m_Type = BaseEngine.EPlaybackType.NotAvailable;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception exc2)
            {
                CPC.Engines.Log.WriteLine("MP::Engine_UpdateTimeShiftStatus crash! " + exc2.ToString());
            }
        }

        /// <summary>
        /// Seeks relative to the current position. A playing element is paused, shifted by
        /// delta_time and resumed, while a paused one stays paused. Errors are logged, and the
        /// method returns false in every case.
        /// </summary>
        public override bool intNavChangePosition(System.TimeSpan delta_time, int generation)
        {
            if (intIsInited())
            {
                try
                {
                    if (!_Paused)
                    {
                        _MediaElement.Pause();
                    }
                    _MediaElement.Position = _MediaElement.Position + delta_time;
                    if (!_Paused)
                    {
                        _MediaElement.Play();
                    }
                }
                catch (Exception exc)
                {
                    CPC.Engines.Log.WriteLine("MP.Engine_NavChangePosition Error " + exc.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Forwards the frame size to OnRatio with -1 and false as the remaining arguments.
        /// </summary>
        internal void UpdateVideoResolution(int width, int height)
        {
            OnRatio(width, height, -1, false);
        }
    }
}
