/*
 * Turns macro text into input commands in two passes. ParseMacroText walks the text with a state
 * machine and emits PIMacroToken objects for commands, literal text blocks, line-break runs and
 * unrecognized content, and ParseTokens passes each token to PInputCmdMgr.ParseToken. Delimiter
 * strings come from PInputText.Current, with defaults for any that are null or empty. Each loop
 * step chooses ParseOps flags from the current state, runs the extract step, then the begin step,
 * then the add step, and advances past whatever delimiter matched.
 */
using System;
using System.Collections;

namespace ZenroZa.UI.Input {
    /// <summary>
    ///		The PIMacroParser class takes a macro text definition and 
    ///		returns a list of commands.
    /// </summary>
    public class PIMacroParser {

        static private PIMacroParser         s_Current;
        public PIMacroParser() { }

        /// <summary>
        /// Creates a default parser on first read; assigning null makes the next read create a
        /// fresh one.
        /// </summary>
        public static PIMacroParser Current {
            get {
                if(s_Current == null) s_Current = new PIMacroParser();
                return s_Current;
            }
            set {
                s_Current = value;
            }
        }

        /// <summary>
        ///		Fills the commands collection with commands using the macroText parameter.
        /// </summary>
        public virtual void Parse(string macroText, PInputCmdColl commands) {
			
			// A null collection makes the call do nothing; otherwise earlier contents are cleared
			// before tokens are added.
			if(commands != null) {
				commands.Clear();

				PIMacroToken[] arrTokens = ParseMacroText(macroText);
				ParseTokens(arrTokens, commands);
			}
        }

        /// <summary>
        ///		Fills the commands collection from the macroTokens parameter.
        /// </summary>
        protected virtual void ParseTokens(PIMacroToken[] macroTokens, PInputCmdColl commands) {
			
			if(commands != null) {
				commands.Clear();

				// ParseMacroText returns null for empty text or when no token was found, so null
				// counts as zero tokens.
				int ptCount = (macroTokens == null? 0 : macroTokens.Length);

				if(ptCount > 0) {
					for(int i = 0; i < ptCount; i++) {
						PInputCmd newCmd = PInputCmdMgr.ParseToken(macroTokens[i]);
						// Tokens that ParseToken turns into null are dropped, so there can be
						// fewer commands than tokens.
						if(newCmd != null) commands.Add(newCmd);
					} // end for

				}

			}

        }

		/// <summary>
		/// Returns tokens in order of appearance, or null when the text is null or empty, or is
		/// made only of spaces and tabs, since those produce no token.
		/// </summary>
		protected virtual PIMacroToken[] ParseMacroText(string macroText) {
			PIMacroToken[] arrPMT = null;
			const char CR = '\r';
			const char LF = '\n';

			int macroLength = (macroText == null? 0 : macroText.Length);
			if(macroLength > 0) {
				PInputText pt = PInputText.Current;
				string cBegin = pt.CommandBegin;
				string cEnd = pt.CommandEnd;
				string caBegin = pt.CommandArgumentBegin;
				string caSep = pt.CommandArgumentSeparator;
				string catBegin = pt.CommandArgumentTextBegin;
				string catEnd = pt.CommandArgumentTextEnd;
				string cprSep = pt.CommandPrefixSeparator;
				string csufSep = pt.CommandSuffixSeparator;
				string ctBegin = pt.CommandTextBegin;
				string ctEnd = pt.CommandTextEnd;

				// Every unset delimiter gets a default, so each has a length of at least one.
				if(cBegin == null || cBegin.Length == 0) cBegin = "{";
				if(cEnd == null || cEnd.Length == 0) cEnd = "}";
				if(caBegin == null || caBegin.Length == 0) caBegin = ":";
				if(caSep == null || caSep.Length == 0) caSep = ",";
				if(catBegin == null || catBegin.Length == 0) catBegin = "[[";
				if(catEnd == null || catEnd.Length == 0) catEnd = "]]";
				if(cprSep == null || cprSep.Length == 0) cprSep = "+";
				if(csufSep == null || csufSep.Length == 0) csufSep = " ";
				if(ctBegin == null || ctBegin.Length == 0) ctBegin = "{{";
				if(ctEnd == null || ctEnd.Length == 0) ctEnd = "}}";
			
				ParseStates psState = ParseStates.Between;
				PIMacroToken pmtToken = null;
				ArrayList alCmds = null;

				// tPos0 marks where the piece being collected starts; pcPos marks the command body
				// start for OriginalText and is -1 when none is open; arPos and prPos count stored
				// arguments and prefixes.
				int mPos = 0, tPos0 = -1, arPos = 0, prPos = 0, pcPos = -1, skipLength;
				bool handledTextBegin = false, handledArgTextBegin = false;

				while(mPos < macroLength) {
					// Set the default skip length.
					skipLength = 1;
					ParseOps psOps = ParseOps.None;

					// Determine the operation to perform based on current state.
					switch (psState) {
						// With defaults, "{Key:a,b}" stores "a" at the comma and "b" at the
						// closing brace, which also closes the command.
						case ParseStates.Argument:
							if (PInputUtils.StringsAreEqual(caSep,		macroText, mPos)) {
								// Command argument separator.
								skipLength	= caSep.Length;
								psOps		= ParseOps.BeginArgument | ParseOps.GetArgument;
							} else if (PInputUtils.StringsAreEqual(catBegin,	macroText, mPos)) {
								// Command argument text begin.
								psOps		= ParseOps.BeginArgumentText;
							} else if (PInputUtils.StringsAreEqual(cEnd,		macroText, mPos)) {
								// Command end.
								skipLength	= cEnd.Length;
								psOps		= ParseOps.AddCommand | ParseOps.GetArgument;
							}
							break;

						// Only the end delimiter is recognized here, so separators and braces
						// inside "[[ ]]" stay in the argument.
						case ParseStates.ArgumentText:
							if (PInputUtils.StringsAreEqual(catEnd, macroText, mPos)) {
								// Command argument text end.
								psOps = ParseOps.BeginArgumentTextAfter | ParseOps.GetArgument;
							}
							break;

						// Characters after a closed argument text block are passed over unstored,
						// since tPos0 is reset only when the next argument begins.
						case ParseStates.ArgumentTextAfter:
							if (PInputUtils.StringsAreEqual(caSep,		macroText, mPos)) {
								// Command argument separator.
								skipLength	= caSep.Length;
								psOps		= ParseOps.BeginArgument;
							} else if (PInputUtils.StringsAreEqual(cEnd, macroText, mPos)) {
								// Command end.
								skipLength	= cEnd.Length;
								psOps		= ParseOps.AddCommand;
							}
							break;
				
						case ParseStates.Between:	
							// Line breaks open a whitespace token while spaces and tabs produce
							// none; "{{" is tested before "{" because with the defaults every text
							// block would otherwise open as a command.
							char currentCharacter = macroText[mPos];
							if (currentCharacter == CR || currentCharacter == LF) {
								// New line.
								psOps = ParseOps.BeginWhitespace;
							} else if (PInputUtils.StringsAreEqual(ctBegin,	macroText, mPos)) {
								// Command text begin.
								psOps = ParseOps.BeginText;
							} else if (PInputUtils.StringsAreEqual(cBegin,	macroText, mPos)) {
								// Command begin.
								psOps = ParseOps.BeginCommand;
							} else if (!Char.IsWhiteSpace(currentCharacter)) {
								// Beginning of unknown content.
								// Basically everything until a command or text block is found is considered unknown.
								psOps = ParseOps.BeginUnknown;
							}
							break;
				
						// For "{Ctrl+Shift+A}" this gives Prefix1 "Ctrl", Prefix2 "Shift" and
						// Command "A".
						case ParseStates.Command:
							if (PInputUtils.StringsAreEqual(cprSep,		macroText, mPos)) {
								// Command prefix separator.
								psOps		= ParseOps.GetPrefix;
							} else if (PInputUtils.StringsAreEqual(caBegin,	macroText, mPos)) {
								// Command argument begin.
								skipLength	= caBegin.Length;
								psOps		= ParseOps.BeginArgument | ParseOps.GetCommand;
							} else if (PInputUtils.StringsAreEqual(cEnd,	macroText, mPos)) {
								// Command end.
								skipLength	= cEnd.Length;
								psOps		= ParseOps.AddCommand | ParseOps.GetCommand;
							}
							break;
				
						// Only the text end closes a text block, so command delimiters inside it
						// are literal.
						case ParseStates.Text:
							if (PInputUtils.StringsAreEqual(ctEnd, macroText, mPos)) {
								// Command text end.
								psOps = ParseOps.AddCommand | ParseOps.GetText;
							}
							break;
				
						// Line breaks inside an unknown block stay part of it.
						case ParseStates.Unknown:
							if (PInputUtils.StringsAreEqual(ctBegin, macroText, mPos)) {
								// Only text and commands can end an unknown block.
								psOps = ParseOps.BeginText | ParseOps.GetUnknown;
							} else if (PInputUtils.StringsAreEqual(cBegin, macroText, mPos)) {
								// Only text and commands can end an unknown block.
								psOps = ParseOps.BeginCommand | ParseOps.GetUnknown;
							}
							break;

						// A run continues through any whitespace, spaces included, until a visible
						// character, which also starts the next token.
						case ParseStates.Whitespace:
							if (PInputUtils.StringsAreEqual(ctBegin,	macroText, mPos)) {
								// Command text begin.
								psOps = ParseOps.BeginText | ParseOps.GetWhitespace;
							} else if (PInputUtils.StringsAreEqual(cBegin,	macroText, mPos)) {
								// Command begin.
								psOps = ParseOps.BeginCommand | ParseOps.GetWhitespace;
							} else if (!Char.IsWhiteSpace(macroText[mPos])) {
								// Beginning of unknown content.
								// Basically everything until a command or text block is found is considered unknown.
								psOps = ParseOps.BeginUnknown | ParseOps.GetWhitespace;
							}
							break;
					} // end switch

					// Perform the specific operations.
					if (psOps != ParseOps.None) {
						// Extract the content.
						if ((psOps & ParseOps.GetOps) != 0) {
							// Each state sets at most one Get flag, so the masked value matches a
							// single case.
							switch (psOps & ParseOps.GetOps) {
								case ParseOps.GetArgument:
									// skipLength already holds the matched delimiter length, so
									// tPos0 lands just after it; content from "[[ ]]" is kept
									// untrimmed.
									string argVal = macroText.Substring(tPos0, mPos - tPos0);
									if (handledArgTextBegin) {
										handledArgTextBegin = false;
									} else {
										argVal = argVal.Trim();
									}
									// Only three slots exist; later arguments are counted but not
									// stored.
									switch(arPos) {
										case 0:
											pmtToken.Argument1 = argVal;
											break;
										case 1:
											pmtToken.Argument2 = argVal;
											break;
										case 2:
											pmtToken.Argument3 = argVal;
											break;
									}
									arPos++;
									tPos0 = mPos + skipLength;
									break;

								case ParseOps.GetCommand:
									pmtToken.Command = macroText.Substring(tPos0, mPos - tPos0);
									// handledTextBegin belongs to the text block, which clears it
									// in GetText, so a command name is always trimmed here.
									if(handledTextBegin) {
										handledTextBegin = false;
									} else {
										pmtToken.Command = pmtToken.Command.Trim();
									}
									break;

								case ParseOps.GetPrefix:
									// The prefix separator sets no Begin op, so its length is
									// applied here and the state stays Command.
									skipLength = cprSep.Length;
									string prVal = macroText.Substring(tPos0, mPos - tPos0);
									switch(prPos) {
										case 0:
											pmtToken.Prefix1 = prVal;
											break;
										case 1:
											pmtToken.Prefix2 = prVal;
											break;
										case 2:
											pmtToken.Prefix3 = prVal;
											break;
									}
									prPos++;
									tPos0 = mPos + skipLength;
									break;

								case ParseOps.GetText:
									// Text block content is stored untrimmed, and the skip covers
									// the whole end delimiter.
									skipLength = ctEnd.Length;
									pmtToken.Command = macroText.Substring(tPos0, mPos - tPos0);
									handledTextBegin = false;
									break;

								case ParseOps.GetUnknown:
									pmtToken.Command = macroText.Substring(tPos0, mPos - tPos0).Trim();
									if (alCmds == null) alCmds = new ArrayList();
									alCmds.Add(pmtToken);
									pmtToken = null;
									break;

								case ParseOps.GetWhitespace:
									if(tPos0 >= 0) {
										// The raw run, line breaks included, becomes both Command
										// and OriginalText.
										pmtToken.OriginalText = pmtToken.Command = macroText.Substring(tPos0, mPos - tPos0);
									}
									if (alCmds == null) alCmds = new ArrayList();
									alCmds.Add(pmtToken);
									break;
							}
						}

						// Begin runs after Get so the extract step still sees the old token and
						// tPos0 before they are replaced.
						if ((psOps & ParseOps.BeginOps) != 0) {
							switch (psOps & ParseOps.BeginOps) {
								case ParseOps.BeginArgument:
									psState = ParseStates.Argument;
									tPos0 = mPos + skipLength;
									break;

								case ParseOps.BeginArgumentText:
									psState				= ParseStates.ArgumentText;
									// Content starts after "[[", so anything between the argument
									// start and "[[" is dropped.
									skipLength			= catBegin.Length;
									tPos0				= mPos + skipLength;
									handledArgTextBegin = true;
									break;

								case ParseOps.BeginArgumentTextAfter:
									psState		= ParseStates.ArgumentTextAfter;
									// The extract step ran with the default skip of 1, so the end
									// delimiter length is applied here.
									skipLength	= catEnd.Length;
									break;

								case ParseOps.BeginCommand:
									psState		= ParseStates.Command;
									skipLength	= cBegin.Length;
									// pcPos stays after the command begin for OriginalText while
									// tPos0 moves with each prefix and argument.
									pcPos = tPos0 = mPos + skipLength;
									pmtToken		= new PIMacroToken();
									break;

								case ParseOps.BeginText:
									psState			= ParseStates.Text;
									skipLength		= ctBegin.Length;
									tPos0			= mPos + skipLength;
									// Text tokens leave pcPos at -1, so the add step gives them no
									// OriginalText.
									pmtToken	= new PIMacroToken();
									pmtToken.IsText	= true;
									handledTextBegin= true;
									break;
					
								case ParseOps.BeginUnknown:
									psState		= ParseStates.Unknown;
									// The current character is not skipped, so it starts the
									// captured piece.
									tPos0		= mPos;
									pmtToken	= new PIMacroToken();
									pmtToken.IsUnknown = true;
									break;

								case ParseOps.BeginWhitespace:
									psState		= ParseStates.Whitespace;
									tPos0		= mPos;
									pmtToken	= new PIMacroToken();
									pmtToken.IsWhitespace = true;
									break;
							}
						}
				
						if ((psOps & ParseOps.AddCommand) != 0) {
							if(pcPos >= 0) {
								// For "{Ctrl+Shift+A}" this stores "Ctrl+Shift+A", the body
								// without its braces.
								pmtToken.OriginalText = macroText.Substring(pcPos, mPos - pcPos);
								pcPos = -1;
							}
							psState = ParseStates.Between;
							if (alCmds == null) alCmds = new ArrayList();
							// Trim the prefixes.
							if(pmtToken.Prefix1 != null) pmtToken.Prefix1 = pmtToken.Prefix1.Trim();
							if(pmtToken.Prefix2 != null) pmtToken.Prefix2 = pmtToken.Prefix2.Trim();
							if(pmtToken.Prefix3 != null) pmtToken.Prefix3 = pmtToken.Prefix3.Trim();
							alCmds.Add(pmtToken);
							pmtToken = null;
							// Resetting the counters makes the next command fill its slots from
							// the first.
							prPos = arPos = 0;
						}
					}
			
					mPos += skipLength;
					
				} // end while

				// Only an open unknown block is flushed; text ending inside a command, text block
				// or whitespace run adds no token for that part.
				if (psState == ParseStates.Unknown) {
					// The macro text ended inside an unknown block, so
					// capture the last unknown token as well.
					if (pmtToken == null) {
						pmtToken = new PIMacroToken();
						tPos0 = 0;
					}
					pmtToken.Command = macroText.Substring(tPos0, mPos - tPos0).Trim();
					if (alCmds == null) alCmds = new ArrayList();
					alCmds.Add(pmtToken);
				}

				// Fill the collection with the commands.
				if(alCmds != null) {
					arrPMT = (PIMacroToken[])alCmds.ToArray(typeof(PIMacroToken));
				}

			} // end if
			return arrPMT;
		}

		#region Parse Enums

		/// <summary>
		/// Flags let one step combine an extract op with a begin op or the add op.
		/// </summary>
		[Flags()]
		private enum ParseOps {
			None					= 0x00,
			AddCommand				= 0x01,
			BeginArgument			= 0x02,
			BeginArgumentText		= 0x04,
			BeginArgumentTextAfter	= 0x08,
			BeginCommand			= 0x10,
			BeginUnknown			= 0x20,
			BeginText				= 0x40,
			BeginWhitespace			= 0x80,
			/// <summary>
			/// BeginOps leaves out AddCommand, which is tested on its own.
			/// </summary>
			BeginOps				= 0xfe,
			GetArgument				= 0x100,
			GetCommand				= 0x200,
			GetPrefix				= 0x400,
			GetUnknown				= 0x800,
			GetText					= 0x1000,
			GetWhitespace			= 0x2000,
			GetOps					= 0x3f00
		}

		private enum ParseStates {
			Between					= 0x00,
			Command					= 0x01,
			Argument				= 0x02,
			ArgumentText			= 0x03,
			ArgumentTextAfter		= 0x04,
			Text					= 0x05,
			Unknown					= 0x06,
			Whitespace				= 0x07
		}

		#endregion
	
    } // end PIMacroParser

} // end ZenroZa.UI.Input
