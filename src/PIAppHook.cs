using System;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenroZa.UI.Input
{
	/// <summary>
	/// Component (or Form) that needs to catch application level keyboard and mouse events.
	/// </summary>
	/// <remarks>This component needs to be added to any Form catching application level events</remarks>
	[ToolboxItem(false)]
	public class PIAppHook : PIHook, IMessageFilter
	{
		// Messages that we need to listen.
		private const int WM_KEYDOWN = 0x100;
		private const int WM_KEYUP = 0x101;
		private const int WM_SYSKEYDOWN = 0x104;
		private const int WM_SYSKEYUP = 0x105;


		private static readonly int 	c_numLetters = PIKeyboard.LettersCount;
		private static readonly int 	c_wparamLettersBegin = (int)PIKeyboard.LetterKeysBegin;
		private static readonly int 	c_wparamLettersEnd = (int)PIKeyboard.LetterKeysEnd;
		private static readonly int 	c_numDigits = PIKeyboard.DigitsCount;
		private static readonly int 	c_wparamDigitsBegin = (int)PIKeyboard.DigitKeysBegin;
		private static readonly int 	c_wparamDigitsEnd = (int)PIKeyboard.DigitKeysEnd;
		private static readonly int 	c_wparamNumpadDigitsBegin = (int)PIKeyboard.NumPadDigitKeysBegin;
		private static readonly int 	c_wparamNumpadDigitsEnd = (int)PIKeyboard.NumPadDigitKeysEnd;
		private static readonly int 	c_numFunctionkeys = PIKeyboard.FunctionKeysCount;
		private static readonly int 	c_wparamFunctionkeysBegin = (int)PIKeyboard.FunctionKeysBegin;
		private static readonly int 	c_wparamFunctionkeysEnd = (int)PIKeyboard.FunctionKeysEnd;



		// Singleton.
		private static PIAppHook s_Current = null;

		// List of hooks.
		private ArrayList m_KeyboardHooks;
		private ArrayList m_MouseHooks;



		/// <summary>
		/// Initializes a new instance of the <see cref="PIAppHook"/> class.
		/// </summary>
		public PIAppHook()
			: base()
		{
			m_KeyboardHooks = new ArrayList();
			m_MouseHooks = new ArrayList();
		}

		/// <summary>
		/// Gets boolean value representing whether this hook is for all application hooking or for control only hooking.
		/// </summary>
		/// <returns>True if application level hook otherwise false.</returns>
		public override bool IsCombo
		{
			get { return true; }
		}

		/// <summary>
		/// Gets current (singleton) instance.
		/// </summary>
		/// <returns>Singleton.</returns>
		public static PIAppHook Current
		{
			get { return s_Current; }
		}

		/// <summary>
		/// Gets current (singleton) instance.
		/// </summary>
		/// <returns>Singleton.</returns>
		public static PIAppHook GetCurrent()
		{
			// The instance is created lazily with no locking, so it is meant for the UI thread
			// only. Current returns null until GetCurrent has been called once.
			if (s_Current == null)
				s_Current = new PIAppHook();
			return s_Current;
		}

		protected override void OnReuseEventArgsChanged()
		{
			bool val = ReuseEventArgs;
			// Pushes the shared ReuseEventArgs setting to every registered hook before the base
			// class handles the change.
			foreach (PIKeyboardAppHook kh in m_KeyboardHooks)
			{
				kh.ReuseEventArgs = val;
			}
			foreach (PIMouseAppHook mh in m_MouseHooks)
			{
				mh.ReuseEventArgs = val;
			}
			base.OnReuseEventArgsChanged();
		}

		public virtual bool PreFilterMessage(ref Message m)
		{
			// Bit 24 of the key message lParam is the extended-key flag. When it is set, global
			// is reset to false, so global is always false past this point.
			bool global = ((m.LParam.ToInt64() & 0x1000000) > 0);
			if (global)
			{
				global = false;
			}

			// The enabled check comes after the lParam test, so a disabled hook still reads
			// lParam, then returns false and leaves the message to normal Windows Forms dispatch.
			if (!this.Enabled)
				return false;

			Keys vkey = Keys.None;
            bool handled = false;

			// Key data
			int msg = m.Msg;
			bool isDown = (msg == WM_KEYDOWN || msg == WM_SYSKEYDOWN);	// WM_KEYDOWN: not pressing a system key, WM_SYSKEYDOWN: pressing a system key at the same time
			int wparam = unchecked((int)m.WParam.ToInt64());	// virtual key
			int lparam = unchecked((int)m.LParam.ToInt64());	// additional message-dependent info

			// Raw events
            if (RawEventSubscribed)
            {
                // A raw subscriber that reports the message as handled stops all further
                // translation and dispatch. The same true value is then returned, so the message
                // filter swallows the message.
                handled = RaiseRawEvent(wparam, msg, lparam);
            }

			if (!handled)
			{
				// Key events
				switch (msg)
				{
					case WM_KEYDOWN:
					case WM_KEYUP:
					case WM_SYSKEYDOWN:
					case WM_SYSKEYUP:
						if (PIKeyboard.EnabledEvents)
						{
							// The ranges are checked in this order: letters, digits, numpad
							// digits, function keys. The offset passed to each PIKeyboard getter
							// is zero-based within its own range; for example, wparam equal to
							// c_wparamLettersBegin + 2 passes index 2.
							if (wparam >= c_wparamLettersBegin && wparam <= c_wparamLettersEnd)
								vkey = PIKeyboard.GetLetterKey(wparam - c_wparamLettersBegin);
							else if (wparam >= c_wparamDigitsBegin && wparam <= c_wparamDigitsEnd)
								vkey = PIKeyboard.GetDigitKey(wparam - c_wparamDigitsBegin);
							else if (wparam >= c_wparamNumpadDigitsBegin && wparam <= c_wparamNumpadDigitsEnd)
								vkey = PIKeyboard.GetNumPadDigitKey(wparam - c_wparamNumpadDigitsBegin);
							else if (wparam >= c_wparamFunctionkeysBegin && wparam <= c_wparamFunctionkeysEnd)
								vkey = PIKeyboard.GetFunctionKey(wparam - c_wparamFunctionkeysBegin);
							else
							{
								// other keys
								switch (wparam)
								{
									// A virtual key with no case here leaves vkey as Keys.None,
									// and no keyboard hook sees the message.
									case 8: vkey = Keys.Back; break;				// Backspace key
									case 9: vkey = Keys.Tab; break;					// Tab key
									case 12: vkey = Keys.Clear; break;				// Clear key (numpad 5)
									// global is always false here, so both branches give
									// Keys.Return.
									case 13: vkey = global ? Keys.Return : Keys.Return; break;	// Enter key
									case 16: vkey = Keys.ShiftKey; break;			// Shift key
									case 17: vkey = Keys.ControlKey; break;			// Ctrl key
									case 18: vkey = Keys.Menu; break;				// Alt key
									case 19: vkey = Keys.Pause; break;				// Pause/break key
									case 20: vkey = Keys.Capital; break;			// Caps lock key
									case 27: vkey = Keys.Escape; break;				// Escape key
									case 32: vkey = Keys.Space; break;				// Spacebar key
									case 33: vkey = Keys.Prior; break;				// Page up key
									case 34: vkey = Keys.Next; break;				// Page down key
									case 35: vkey = Keys.End; break;				// End key
									case 36: vkey = Keys.Home; break;				// Home key
									case 37: vkey = Keys.Left; break;				// Left arrow key
									case 38: vkey = Keys.Up; break;					// Up arrow key
									case 39: vkey = Keys.Right; break;				// Right arrow key
									case 40: vkey = Keys.Down; break;				// Down arrow key
									case 44: vkey = Keys.Snapshot; break;			// Prt sc key
									case 45: vkey = Keys.Insert; break;				// Ins key
									case 46: vkey = Keys.Delete; break;				// Del key
									case 91: vkey = Keys.LWin; break;				// Left windows logo key (Microsoft Natural Keyboard)
									case 92: vkey = Keys.RWin; break;				// Right windows logo key (Microsoft Natural Keyboard)
									case 93: vkey = Keys.Apps; break;				// Menu key (Microsoft Natural Keyboard)
									case 106: vkey = Keys.Multiply; break;			// Multiply key *
									case 107: vkey = Keys.Add; break;				// Add key +
									case 109: vkey = Keys.Subtract; break;			// Subtract key -
									case 110: vkey = Keys.Decimal; break;			// Decimal key (numpad dot)
									case 111: vkey = Keys.Divide; break;			// Divide key /
									case 144: vkey = Keys.NumLock; break;			// Num lock key
									case 145: vkey = Keys.Scroll; break;			// Scroll lock key
									case 166: vkey = Keys.BrowserBack; break;
									case 167: vkey = Keys.BrowserForward; break;
									case 168: vkey = Keys.BrowserRefresh; break;
									case 169: vkey = Keys.BrowserStop; break;
									case 170: vkey = Keys.BrowserSearch; break;
									case 171: vkey = Keys.BrowserFavorites; break;
									case 172: vkey = Keys.BrowserHome; break;
									case 173: vkey = Keys.VolumeMute; break;
									case 174: vkey = Keys.VolumeDown; break;
									case 175: vkey = Keys.VolumeUp; break;
									case 176: vkey = Keys.MediaNextTrack; break;
									case 177: vkey = Keys.MediaPreviousTrack; break;
									case 178: vkey = Keys.MediaStop; break;
									case 179: vkey = Keys.MediaPlayPause; break;
									case 180: vkey = Keys.LaunchMail; break;
									case 182: vkey = Keys.LaunchApplication1; break;
									case 183: vkey = Keys.LaunchApplication2; break;
									case 186: vkey = Keys.OemSemicolon; break;		// Oem1: colon(:)   Other: semi-colon(;)
									case 187: vkey = Keys.Oemplus; break;			// + key
									case 188: vkey = Keys.Oemcomma; break;			// , key
									case 189: vkey = Keys.OemMinus; break;			// - key
									case 190: vkey = Keys.OemPeriod; break;			// . key
									case 191: vkey = Keys.OemQuestion; break;		// Oem2: backslash(\)   OTher: forward slash (/)
									case 192: vkey = Keys.Oemtilde; break;			// Oem3: tilde (~)  Other: acute (')
									case 219: vkey = Keys.OemOpenBrackets; break;	// Oem4: open curly backet({)  Other: open straight backet([)
									case 220: vkey = Keys.OemPipe; break;			// Oem5: bar(|)  Other: back slash (\)
									case 221: vkey = Keys.OemCloseBrackets; break;	// Oem6: close curly backet(})  Other: close straight backet(])
									case 222: vkey = Keys.OemQuotes; break;			// Oem7: double quote(")  Other: singe quote(')
								}
							}

							// Key character (make sure we retrieve it after we retrieved KeyData)
							if (vkey != Keys.None)
							{
								// The character is translated only when at least one keyboard hook
								// is registered. This avoids attaching thread input and calling
								// the translation API for every key when nobody listens.
								if ((m_KeyboardHooks != null) && (m_KeyboardHooks.Count > 0))
								{
									// Get current key stroke
									char c = '\0';
									byte[] keyState = new byte[0x100];
									byte[] chars = new byte[2];

									// Thread input is attached before GetKeyboardState so the
									// state array reflects the shared input state. Detach is
									// called after ToAsciiEx on the same path, but it is not
									// inside a finally block.
									PInputThread.AttachThreadInput();
									GetKeyboardState(keyState);
									// ToAsciiEx returns 1 only when exactly one character was
									// produced. For any other result, including dead keys and
									// two-character output, c stays '\0'. vkey is cast here before
									// modifier bits are added, so only the bare key code is
									// translated.
									if (ToAsciiEx(((int)vkey), 0, keyState, chars, 0, PIKeyboard.LayoutActive) == 1)
									{
										c = ((char)chars[0]);
									}
									PInputThread.DetachThreadInput();

									// key modifiers at this moment (note, that this
									// method returns keyState, which can be used in ToAsciiEx)
									PIKeyModifiers keyMods = PIKeyboard.ModifiersEx;

									// add modifiers (Shift/Ctrl/Alt) to KeyData
									// note, that this is the same as doing (Keys)e.KeyValue | e.Modifiers
									vkey = vkey | PIKeyboard.GetModifiers(keyMods);


									// create new event
									foreach (PIKeyboardAppHook kh in m_KeyboardHooks)
									{
										if (kh.Enabled)
										{
											// the current hook is valid, if
											//  - it's a non-control hook
											//  - it's a control-hook and the active form only in Visible state
											//  - it's a control-hook and the active form only in Visible state and the focused control
											bool valid = true;
											PIKeyboardFormHook formHook = null;
											PIKeyboardControlHook controlHook = null;
											if (kh is PIKeyboardControlHook)
											{
												controlHook = (PIKeyboardControlHook)kh;
												// A control hook counts only when its form is the
												// active form and its control currently has focus. A
												// null control disqualifies it.
												if (controlHook.Form != Form.ActiveForm)
													valid = false;
												else
												{
													Control ctrl = controlHook.Control;
													if (ctrl == null || !ctrl.Focused)
														valid = false;
												}
											}
											else if (kh is PIKeyboardFormHook)
											{
												formHook = (PIKeyboardFormHook)kh;
												Form f = formHook.Form;
												// A form hook whose form is null, or whose form is
												// not the active form, is skipped for this message.
												if (f == null || f != Form.ActiveForm)
													valid = false;
											}

											// if the current hook is not valid for this context,
											// proceed with next one
											if (!valid)
												continue;

											if (kh.EnabledRawEvents)
												// calls out only, if event has been subscribed
												handled = kh.RaiseRawEvent(wparam, msg, lparam);

											// handled can be true here only from this hook's raw
											// event, because an earlier true would already have
											// broken the loop.
											if (handled)
												// event handled by user
												break;

											PIKeyEventTypes enabledEventTypes = kh.EnabledEventTypes;
											if ((isDown && (enabledEventTypes & PIKeyEventTypes.Down) != 0) ||
												(!isDown && (enabledEventTypes & PIKeyEventTypes.Up) != 0))
											{
												// GetKeyEventArgs may hand out a reused instance
												// depending on ReuseEventArgs. Reset therefore
												// overwrites every field, including clearing
												// Handled, before each raise.
												PIKeyEventArgs kea = kh.GetKeyEventArgs();
												kea.Reset(vkey, keyMods, c, isDown ? PIKeyEventTypes.Down : PIKeyEventTypes.Up, 0);


												// calls out only, if event has been subscribed
												// underlying events return flag indicating whether
												// event has been handled by user. If so, we
												// will not send event farther.
												handled = kh.RaiseEvent(kea);

												if (handled)
													// event handled by user
													break;
											}

											// generate Press event only for non modifier keys
											// Also only for keydown events, because there is no
											// WM_*CHAR/WM_SYSCHAR messages mapping for keyup events
											// (we would have to use ToAsciiEx for keyup manually which does
											// not seem to be necessary). 
											// Another idea would be to compare with last KeyDown even, which
											// did not have its matching KeyPress event raised.
											if (((enabledEventTypes & PIKeyEventTypes.Press) != 0) &&
												isDown && !PIKeyboard.IsModiferKey(vkey))
											{
												PIKeyEventArgs kea = kh.GetKeyEventArgs();
												kea.Reset(vkey, keyMods, c, PIKeyEventTypes.Press, 0);

												// calls out only, if event has been subscribed
												// underlying events return flag indicating whether
												// event has been handled by user. If so, we
												// will not send event farther.
												handled = kh.RaiseEvent(kea);

												if (handled)
													// event handled by user
													break;
											}
										}
									}
								}
							}
						}
						break;
					default:
						// Mouse events
						//	those are indicates as WM_MOUSELAST+n, because
						//	[Q137893]	BUG: Windows Does Not Handle Extended Mouse Buttons Correctly
						//	http://support.microsoft.com/kb/137893
						//
						// for XBUTTON1 and XBUTTON2
						// [Q172345; How to Simulate Intellimouse or a 5-Button Mouse (2000)]
						// http://support.microsoft.com/default.aspx?scid=kb;en-us;172345
						//
						// see also
						//	http://support.microsoft.com/default.aspx?scid=kb;en-us;Q159734&ID=KB;EN-US;Q159734
						// for configuring horizontal scrolling wheel
						if ((msg >= 0x0200/*WM_MOUSEFIRST*/ && msg <= 0x020A/*WM_MOUSEWHEEL*/) &&
							(PIMouse.EnabledEvents))
						{
							// One args object is threaded through all hooks. GetMouseEventArgs
							// receives the previous object, which lets hooks share it.
							PIMouseEventArgs me = null;

							PIMouseEventTypes sharedEventType = PIMouseEventTypes.None;
							int sharedClicks = -1;
							foreach (PIMouseAppHook mh in m_MouseHooks)
							{
								if (mh.Enabled)
								{
									// the current hook is valid, if
									//  - it's an application level hook
									//  - it's a control-only level hook and the source form is in Visible state
									//  - it's a control-only level hook and the focused control in Visible state
									bool valid = true;
									PIMouseFormHook formHook = null;
									PIMouseControlHook controlHook = null;
									if (mh is PIMouseControlHook)
									{
										controlHook = (PIMouseControlHook)mh;
										if (controlHook.Form != Form.ActiveForm)
											valid = false;
										else
										{
											Control ctrl = controlHook.Control;
											if (ctrl == null || !ctrl.Focused)
												valid = false;
										}
									}
									else if (mh is PIMouseFormHook)
									{
										formHook = (PIMouseFormHook)mh;
										Form f = formHook.Form;
										if (f == null || f != Form.ActiveForm)
											valid = false;
									}

									// if the current hook is not valid for this context,
									// proceed with next one
									if (!valid)
										continue;


									if (mh.EnabledRawEvents)
										// calls out only, if event has been subscribed
										handled = mh.RaiseRawEvent(wparam, msg, lparam);

									if (handled)
										// event handled by user
										break;

									// The previous args object is passed in so this hook can reuse
									// or copy it. The result is reassigned because the object may
									// differ.
									me = mh.GetMouseEventArgs(me);

									// this trick is needed when we have two listeneres mh1 and mh2 sharing
									// the same App-level hook.
									//
									// if mh1 needs only Click event (has it installed on both Down and Click events)
									// and mh2 needs any other mouse event, then once we get a down-click
									// we should dispatch it to mh1.EventOccurred and mh2.EventOccurred only once
									// but use the result of the two calls.
									//
									// in other words: if mh1 wants to get only Click events, it should not
									// affect mh2 that listens for, say, MouseMove
									if (sharedClicks < 0)
									{
										if (!mh.EventOccurred(me, msg, wparam))
											break;
										sharedEventType = me.EventType;
										sharedClicks = me.Clicks;
									}
									else
										me.Reset(sharedEventType, sharedClicks);


									PIMouseEventTypes enabledEventTypes = mh.EnabledEventTypes;
									if ((enabledEventTypes & me.EventType) != 0)
									{
										// calls out only, if event has been subscribed
										// underlying events return flag indicating whether
										// event has been handled by user. If so, we
										// will not send event farther.
										handled = mh.RaiseEvent(me);

										if (handled)
											// event handled by user
											break;
									}

									// support for Click and DoubleClick events
									if (me.EventType == PIMouseEventTypes.Down && (enabledEventTypes &
										(PIMouseEventTypes.Click | PIMouseEventTypes.DoubleClick)) != 0)
									{
										// Fresh args are fetched before ClickEventOccurred. This
										// keeps the Down args already raised from being altered.
										// sharedEventType and sharedClicks stay fixed for the hooks
										// that follow.
										me = mh.GetMouseEventArgs(me);
										mh.ClickEventOccurred(me, (enabledEventTypes & PIMouseEventTypes.DoubleClick) != 0);

										// calls out only, if event has been subscribed
										// underlying events return flag indicating whether
										// event has been handled by user. If so, we
										// will not send event farther.
										handled = mh.RaiseEvent(me);

										if (handled)
											// event handled by user
											break;
									}
								}
							}
						}
						break;
				}
			}

			// No need to do the rest if we already handled
			// the event.
			// Note that we still need to return false for ignored keys
			// so that the Input Method Editor can do processing too
			// if it needs to.
			return handled;
		}

		protected override void InstallDerived()
		{
			// Registers this object with Application, so PreFilterMessage sees every message of
			// the application's message loop before dispatch.
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// Installs specified hook to the list of App-level hooks to handle.
		/// </summary>
		/// <param name="hook">Hook to install.</param>
		/// <remarks>
		/// This method respects priority (PIHook.Scope):
		/// <list type="bullet">
		///		<item>
		///			<description>hook to a top of list having only PIHookScopes.Control (control-only level) in scope collection</description>
		///		</item>
		///		<item>
		///			<description>
		///			next a hook having PIHookScopes.App (app-level hook) scope, but only after all combined hooks
		///			(those, which have both PIHookScopes.App and PIHookScopes.Control values in scope collection).
		///			</description>
		///		</item>
		/// </list>
		/// 
		/// </remarks>
		public void			InstallHook(PIHook hook)
		{
			if (hook != null)
			{
				if (hook is PIKeyboardAppHook)
					InstallHook((PIKeyboardAppHook)hook);
				else if (hook is PIMouseAppHook)
					InstallHook((PIMouseAppHook)hook);
			}
		}

		/// <summary>
		/// Installs specified keyboard hook to the list of App-level hooks to handle.
		/// </summary>
		/// <param name="keyHook">Hook to install.</param>
		/// <remarks>
		/// This method respects priority (PIHook.Scope):
		/// <list type="bullet">
		///		<item>
		///			<description>hook to a top of list having only PIHookScopes.Control (control-only level) in scope collection</description>
		///		</item>
		///		<item>
		///			<description>
		///			next a hook having PIHookScopes.App (app-level hook) scope, but only after all combined hooks
		///			(those, which have both PIHookScopes.App and PIHookScopes.Control values in scope collection).
		///			</description>
		///		</item>
		/// </list>
		/// 
		/// </remarks>
		public void InstallHook(PIKeyboardAppHook keyHook)
		{
			if (keyHook != null)
			{
				if (!m_KeyboardHooks.Contains(keyHook))
				{
					PIHookScopes scope = keyHook.Scope;

					// Any hook whose scope includes Control is appended at the end of the list.
					if ((scope & PIHookScopes.Control) != 0)
						m_KeyboardHooks.Add(keyHook);
					else
					{
						// hasApp is true when the new hook has the App flag. Such a hook goes in
						// before the first hook lacking App. Otherwise the hook goes in before the
						// first hook having Control.
						bool hasApp = (scope & PIHookScopes.App) != 0;

						int i = 0;
						for (int c = m_KeyboardHooks.Count; i < c; i++)
						{
							PIKeyboardAppHook kh = (PIKeyboardAppHook)m_KeyboardHooks[i];
							if (hasApp)
							{
								if ((kh.Scope & PIHookScopes.App) == 0)
									break;
							}
							else
							{
								if ((kh.Scope & PIHookScopes.Control) != 0)
									break;
							}
						}
						// When no existing hook matches, i equals Count and Insert appends. A hook
						// already in the list is never added twice, so its first position is kept.
						m_KeyboardHooks.Insert(i, keyHook);
					}
				}
			}
		}

		/// <summary>
		/// Installs specified mouse hook to the list of App-level hooks to handle.
		/// </summary>
		/// <param name="mouseHook">Hook to install.</param>
		/// <remarks>
		/// This method respects priority (PIHook.Scope):
		/// <list type="bullet">
		///		<item>
		///			<description>hook to a top of list having only PIHookScopes.Control (control-only level) in scope collection</description>
		///		</item>
		///		<item>
		///			<description>
		///			next a hook having PIHookScopes.App (app-level hook) scope, but only after all combined hooks
		///			(those, which have both PIHookScopes.App and PIHookScopes.Control values in scope collection).
		///			</description>
		///		</item>
		/// </list>
		/// 
		/// </remarks>
		public void InstallHook(PIMouseAppHook mouseHook)
		{
			if (mouseHook != null)
			{
				if (!m_MouseHooks.Contains(mouseHook))
				{
					PIHookScopes scope = mouseHook.Scope;

					// This uses the same ordering rules as the keyboard overload, so both lists
					// keep one priority order.
					if ((scope & PIHookScopes.Control) != 0)
						m_MouseHooks.Add(mouseHook);
					else
					{
						bool hasApp = (scope & PIHookScopes.App) != 0;

						int i = 0;
						for (int c = m_MouseHooks.Count; i < c; i++)
						{
							PIMouseAppHook mh = (PIMouseAppHook)m_MouseHooks[i];
							if (hasApp)
							{
								if ((mh.Scope & PIHookScopes.App) == 0)
									break;
							}
							else
							{
								if ((mh.Scope & PIHookScopes.Control) != 0)
									break;
							}
						}
						m_MouseHooks.Insert(i, mouseHook);
					}
				}
			}
		}

		/// <summary>
		/// Gets value of PIHookScopes indicating scope of work.
		/// </summary>
		/// <returns>Value of PIHookScopes where any combination of flags is allowed.</returns>
		/// <remarks>Simply put, any PIHook type should either reject PIHookScopes.App flag
		/// or sonsist of PIHookScopes.App flag only.</remarks>
		public override PIHookScopes Scope
		{
			get { return PIHookScopes.App; }
		}

		/// <summary>
		/// Gets type of hook.
		/// </summary>
		/// <returns>PIHookTypes value indicating type of this hook.</returns>
		public override PIHookTypes Type
		{
			get { return PIHookTypes.App; }
		}

		private void CheckUninstall()
		{
			// A null or empty list counts as empty. The filter is removed only once both the
			// keyboard and mouse lists are empty.
			if ((m_KeyboardHooks == null || m_KeyboardHooks.Count == 0) &&
				(m_MouseHooks == null || m_MouseHooks.Count == 0))
			{
				// Uninstall is reached from UninstallHook even when the removed hook was not in
				// the list.
				Uninstall();
			}
		}

		#region GetKeyboardState
		[System.Runtime.InteropServices.DllImport("user32")]
		private static extern int GetKeyboardState(byte[] pbKeyState);
		#endregion
		#region ToAsciiEx
		[System.Runtime.InteropServices.DllImport("user32")]
		private static extern int ToAsciiEx(
			int uVirtualKey,	//[in] virtual-key code to be translated
			int uScanCode,		//[in] hardware scan code of the key to be translated
			// high-order bit set if key is down
			byte[] lpKeyState,	//[in] pointer to a 256-byte array that contains current keyboard state
			byte[] lpChar,
			//[out] pointer to buffer that receives the translated key
			int uFlags,			//[in] active-menu flag
			// 1 when menu is active, otherwise 0
			IntPtr hkl			//[in] keyboard layout to use for translating the key
			);
		#endregion // ToAsciiEx

		protected override void UninstallDerived()
		{
			Application.RemoveMessageFilter(this);
		}


		/// <summary>
		/// Uninstalls a hook.
		/// </summary>
		/// <param name="hook">Hook to uninstall.</param>
		public void			UninstallHook(PIHook hook)
		{
			if (hook != null)
			{
				if (hook is PIKeyboardAppHook)
					UninstallHook((PIKeyboardAppHook)hook);
				else if (hook is PIMouseAppHook)
					UninstallHook((PIMouseAppHook)hook);
			}
		}

		/// <summary>
		/// Uninstalls a keyboard hook.
		/// </summary>
		/// <param name="keyHook">Keyboard hook to uninstall.</param>
		public void UninstallHook(PIKeyboardAppHook keyHook)
		{
			if (keyHook != null && m_KeyboardHooks != null)
			{
				// Removing a hook that is not in the list does nothing, but CheckUninstall still
				// runs.
				m_KeyboardHooks.Remove(keyHook);
				CheckUninstall();
			}
		}

		/// <summary>
		/// Uninstalls a mouse hook.
		/// </summary>
		/// <param name="mouseHook">Mouse hook to uninstall.</param>
		public void UninstallHook(PIMouseAppHook mouseHook)
		{
			if (mouseHook != null && m_MouseHooks != null)
			{
				m_MouseHooks.Remove(mouseHook);
				CheckUninstall();
			}
		}
	}

	/// <summary>
	/// Class containing window message and out flag indicating whether the message has
	/// been handled (and no any other application activities should occur).
	/// </summary>
	public class PIKeyEventArgs : PIEventArgs
	{
		/// <summary>
		/// Flags packed in 16bits value.
		/// </summary>
		[Flags]
		private enum Flags : short
		{
			None = 0,

			/// <summary>
			/// These 4 bits represent one or more PIKeyEventTypes bits packed in Int32. Make sure
			/// PIKeyEventTypes.Down, PI(MID/X1X2)KeyEventTypes.Press entries occupy 0x1, 0x2, 0x4 values.
			/// Those flags (mainly: KeyDown, KeyPress, KeyUp properties) are provided as a convenience
			/// and do *not* affect sending those events to system, regardless, which flag is
			/// set.
			/// </summary>
			EventTypeDown = 0x1,
			EventTypePress = 0x2,
			EventTypeUp = 0x4,
			EventTypes = 0xF,

			/// <summary>
			/// This event should not be further dispatched to system/application.
			/// </summary>
			Handled = 0x00000010,
		}
		/// <summary>
		/// Flags.
		/// </summary>
		private Flags									m_Flags;

		/// <summary>
		/// Miscellaneous flags; refer to http://msdn2.microsoft.com/en-us/library/ms646267.aspx
		/// for meaning of bits 24~31.
		/// </summary>
		private byte									m_Extended;

		/// <summary>
		/// Char indicating current character.
		/// </summary>
		private char									m_KeyChar;

		/// <summary>
		/// KeyData, key code combined with Control, Alt, Shift flags.
		/// </summary>
		private Keys									m_KeyData;

		/// <summary>
		/// Indicates what modifier keys are pressed when the event occurs.
		/// </summary>
		private PIKeyModifiers							m_ModifiersEx;


		public PIKeyEventArgs ()
		{
		}

		public PIKeyEventArgs (Keys data, PIKeyModifiers mods, char c, PIKeyEventTypes type, byte extended)
		{
			Reset (data, mods, c, type, extended);
		}

		public PIKeyEventArgs Clone ()
		{
			// This is a shallow copy. All fields are value types, so the clone shares no mutable
			// state with the original.
			return (PIKeyEventArgs) this.MemberwiseClone ();
		}

		/// <summary>
		/// Gets indicating if the event is a key down.
		/// </summary>
		/// <returns>True if a key down event occurs, otherwise false.</returns>
		public bool										KeyDown
		{
			get { return EventType == PIKeyEventTypes.Down; }
		}

		/// <summary>
		/// Gets indication if the event is a key press.
		/// </summary>
		/// <returns>True if it is a key press event, otherwise false.</returns>
		public bool										KeyPress
		{
			get { return EventType == PIKeyEventTypes.Press; }
		}

		/// <summary>
		/// Gets PIKeyEventTypes indicating type of this event.
		/// </summary>
		public PIKeyEventTypes							EventType
		{
			// The low four bits hold the event type. The Handled bit, 0x10, lies outside the mask,
			// so marking an event handled never changes its EventType.
			get { return (PIKeyEventTypes)(m_Flags & Flags.EventTypes); }
		}

		/// <summary>
		/// Gets indicating if the event is a key up.
		/// </summary>
		/// <returns>True if a key up event occurs, otherwise false.</returns>
		public bool										KeyUp
		{
			get { return EventType == PIKeyEventTypes.Up; }
		}

		/// <summary>
		/// Gets or sets value indicating whether the event has been completely handled and
		/// should not be sent to further pipelines (whether the Input Method Editor should
		/// handle it again).
		/// </summary>
		/// <value>True if handled, otherwise false.</value>
		public override bool							Handled
		{
			get { return ((m_Flags & Flags.Handled) != 0); }
			set
			{
				if (value)
					m_Flags |= Flags.Handled;
				else
					m_Flags &= ~Flags.Handled;
			}
		}

		/// <summary>
		/// Gets miscellaneous flags; refer to http://msdn2.microsoft.com/en-us/library/ms646267.aspx
		/// for meaning of bits 24~31.
		/// </summary>
		public byte										Extended
		{
			get { return m_Extended; }
		}
		/// <summary>
		/// Gets char of the key pressed.
		/// </summary>
		/// <remarks>Note that this property is assigned only for keydown, not keyup events.</remarks>
		public char										KeyChar
		{
			get { return m_KeyChar; }
		}

		/// <summary>
		/// Gets instance of System.Windows.Forms.Keys enumerator indicating the keycode of the key pressed (not including modifier keys).
		/// </summary>
		public Keys										KeyCode
		{
			// Keys.KeyCode masks off the modifier bits. For example, Keys.A | Keys.Control gives
			// Keys.A.
			get { return m_KeyData & Keys.KeyCode; }
		}

		/// <summary>
		/// Gets instance of System.Windows.Forms.Keys enumerator indicating key code of the key pressed combined with
		/// modifier flags.
		/// </summary>
		/// <returns>Key + Shift|Control|Alt keys pressed.</returns>
		/// <remarks>This property is the same as doing: (Keys)KeyValue | (Keys)Modifiers</remarks>
		public Keys										KeyData
		{
			get { return m_KeyData; }
		}

		/// <summary>
		/// Gets the raw integer value of all virtual key flags and the key pressed.
		/// </summary>
		/// <returns>Key value (e.g. if pressing 'a', its value is 65).</returns>
		public int										KeyValue
		{
			// This includes the modifier bits. Control+A gives 65 | 0x20000 rather than 65.
			get { return (int)m_KeyData; }
		}

		public bool										Alt
		{
			get { return PIKeyboard.IsAlt(m_KeyData); }
		}

		public bool										Control
		{
			get { return PIKeyboard.IsControl(m_KeyData); }
		}

		public Keys										Modifiers
		{
			get { return m_KeyData & Keys.Modifiers; }
		}

		/// <summary>
		/// Gets restored modifier keystrokes at the time of the event.
		/// </summary>
		public PIKeyModifiers							ModifiersEx
		{
			get { return m_ModifiersEx; }
		}

		public bool										Shift
		{
			get { return PIKeyboard.IsShift(m_KeyData); }
		}

		public void									Reset(Keys data, PIKeyModifiers mods, char c, PIKeyEventTypes type, byte extended)
		{
			m_KeyData = data;
			m_ModifiersEx = mods;
			m_KeyChar = c;
			// This assignment replaces every flag, Handled included, with the type bits. Each
			// PIKeyEventTypes value must fit in the low four bits, or it would spill into Handled.
			m_Flags = (Flags)type;
			// Handled is set after the flags are overwritten, so a reused args object always
			// starts unhandled.
			Handled = false;
			m_Extended = extended;
		}


		public override string ToString()
		{
			return KeyText;
		}

		/// <summary>
		/// Gets human-readable description of the key in a plain form (in English).
		/// </summary>
		/// <value>String of format VirtualKeyStroke(KeyDescription/CharCode).</value>
		public string KeyText
		{
			get { return PInputText.Current.GetText(this, PInputTextTypes.Plain); }
		}

		/// <summary>
		/// Gets text describing this key stroke.
		/// </summary>
		/// <param name="textType">Type of text to return.</param>
		/// <returns>Human-readable text of this event.</returns>
		public string GetText(PInputTextTypes textType)
		{
			return PInputText.Current.GetText(this, textType);
		}
	}
}
