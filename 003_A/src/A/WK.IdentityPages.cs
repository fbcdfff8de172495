/*
 * Handlers for a multi-page wizard (WizardControl R) that fill identity and employer fields from
 * the store UD, check them as the user types, and write changed values back through UD.HP.
 * Page-load handlers ZD and YG read values with UD.HA and UD.GA. The flags RL and DL stop them
 * reloading until the save handlers BD and FD clear those flags. BD and FD compare the controls
 * against the snapshots EY, YY and MY, and mirror some values to the linked record (UD.BY, UD.FY)
 * when UD.TY is set. JD, EG and MG switch the Next button, QD and RD skip pages whose Tag equals
 * DO.M(16794), and once DD sets VY, BD and FD return without saving.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Crownwood.Magic.Controls;

namespace A 
{
	public partial class WK : System.Windows.Forms.Form
	{
		// UI event handlers 

		private void PD( object sender, EventArgs e )
		{
			// Releases the NLM objects that FD creates, calling HYE and clearing each field so a
			// later FD pass can build new ones; GC.Collect runs only when KY was set.
			if( XY != null )
			{
				XY.HYE();
				XY = null;
			}
			if( KY != null )
			{
				KY.HYE();
				KY = null;
				System.GC.Collect();
			}
		}

		private void AD( object sender, EventArgs e )
		{
			CI.Visible = CC.Checked;
		}

		private void SD( object sender, EventArgs e )
		{
			// Only a text of exactly four characters moves focus to WX and runs LZ; any other
			// length does nothing.
			if( LX.Text.Length == 4 )
			{
				WX.Focus();
				LZ();
			}
		}

		private void XD( WizardPage page, WizardControl control )
		{
			// For page O, BD runs with null sender and arguments, so the same save path is used as
			// for the wired event.
			if( page == O )
			{
				BD(null, null);
			}
		}

		private void KD( object sender, EventArgs e )
		{
			Hide();
		}
		private void VD( object sender, EventArgs e )
		{
			JD();
		}
		
		private void JD()
		{
			// Next starts disabled and is enabled only at the very end, so every early return
			// leaves it off. The checks need one of TA, BA or EC checked, non-empty XE and KE, and
			// three id parts of three characters each.
			R.EnableNextButton = WizardControl.Status.No;
			if( TA.Checked == false && BA.Checked == false && EC.Checked == false )
				return;

			if( XE.Text.Length == 0 || KE.Text.Length == 0 )
				return;

			if( TE.Text.Length != 3 || BE.Text.Length != 3 || FE.Text.Length != 3 )
				return;

			// storedId is the id saved in UD; enteredId joins the three boxes, so "123", "456",
			// "789" becomes 123456789.
			int storedId = System.Convert.ToInt32( UD.HA( DO.M( 26 ), DO.M( 19147 ) ) );
			int enteredId = System.Convert.ToInt32( TE.Text + BE.Text + FE.Text );

			// An unchanged id skips the duplicate checks; a changed one enters them only when
			// UD.EP returns true for it.
			if( storedId != enteredId && UD.EP( enteredId ) )
			{
				bool reject = true;
			
				// does the id exist as anything else?
				int linkedId = System.Convert.ToInt32( UD.HA( UD.BY, DO.M( 26 ), DO.M( 19147 ) ) );
				// With JY set, an id equal to the linked record's id is accepted without a prompt.
				if( JY == true && linkedId == enteredId )
					reject = false;

				// With a linked record, a match asks the user and overrides the JY result above:
				// Yes stores true in AY, which later makes BD swap ids between the two records,
				// and No rejects the id.
				if( linkedId == enteredId && UD.TY )
				{
					DialogResult dialogResult = MessageBox.Show(
						OBY.W( DBY.GD ), DO.M( 15070 ) + HRM.A,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question );
						
					AY = ( dialogResult == DialogResult.Yes );
					reject = !AY;
				}

				if( reject == true )
				{
					// A rejected id shows DBY.UDS, empties all three boxes and puts focus back on
					// the first one.
					UD.VS( RBY.VA, DBY.UDS );
					
					TE.Text = BE.Text = FE.Text = "";
					bool focused = TE.Focus();
					
					return;
				}
			}

			// Zero, or an id that EDS.IJ refuses, is rejected with DBY.DQ and cleared the same
			// way.
			if( enteredId == 0 || !EDS.IJ( enteredId ) )
			{
				UD.VS( RBY.VA, DBY.DQ );
				
				TE.Text = BE.Text = FE.Text = "";
				TE.Focus();
				
				return;
			}
			
			// validate the date
			
			if( WE.Text.Length == 4 &&
				KX.SelectedIndex != -1 &&
				RE.SelectedIndex != -1 )
			{
				// Next is enabled only when a four-character year, a month and a day are all
				// chosen; an incomplete date leaves Next off without any message.
				int year = 0;
				// The year must parse and fall between 1900 and HRM.M inclusive, or the year box
				// is emptied with message DBY.WQ.
				if( !int.TryParse( WE.Text, out year ) || year < 1900 || year > HRM.M )
				{
					UD.VS( RBY.VA, DBY.WQ );
					WE.Text = "";
					
					return;
				}
			
				R.EnableNextButton = WizardControl.Status.Yes;
			}
		}
		
		private void CD( object sender, KeyPressEventArgs e )
		{
			// Keys other than digits and control keys are swallowed; Backspace and similar keys
			// pass through.
			if( char.IsDigit( e.KeyChar ) || char.IsControl( e.KeyChar ) )
				e.Handled = false;
			else
				e.Handled = true;
				
			if( sender.Equals( TE ) )
			{
				// KeyPress runs before the character reaches Text, so a length of 2 means the
				// third character is being typed; focus then moves on from TE to BE, from BE to
				// FE, and from FE to WE.
				if( TE.Text.Length == 2 )
				{
					bool focused = BE.Focus();
				}
			}
			else if( sender.Equals( BE ) )
			{
				if( BE.Text.Length == 2 )
				{
					bool focused = FE.Focus();
				}
			}
			else if( sender.Equals( FE ) )
			{
				if( FE.Text.Length == 2 )
				{
					// From FE, focus moves to WE only while the year is not yet four characters
					// long.
					if( WE.Text.Length != 4 )
					{
						bool focused = WE.Focus();
					}
				}
			}
			
			// JD runs before this key's character is in the box, so it checks the text as it was
			// one key earlier.
			JD();
		}
		
		private void ND( object sender, KeyPressEventArgs e )
		{
			JD();
		}
		
		private void WD( object sender, EventArgs e )
		{
			// NR records that this handler closed the form; nothing is saved here.
			NR = true;
			Hide();
			// Mono gives the owner back only to a dialog closed with a result (NR vetoes this close).
			Owner.Enabled = true;
		}
		
		private void QD( object sender, System.ComponentModel.CancelEventArgs e )
		{
			try
			{
				// Walks forward past pages tagged DO.M(16794). From page 2, with pages 3 and 4
				// tagged and page 5 untagged, index ends at 5, so the normal move is cancelled and
				// page 5 is selected directly.
				int index = R.SelectedIndex;
				while( index++ < R.WizardPages.Count - 1 && R.WizardPages[ index ].Tag != null && R.WizardPages[ index ].Tag.Equals( DO.M( 16794 ) ) );
				
				// Moving forward from page UK always goes to page index 1 instead.
				if( R.SelectedIndex == R.WizardPages.IndexOf( UK ) )
				{
					e.Cancel = true;
					R.SelectedIndex = 1;
				}
				else if( index != R.SelectedIndex + 1 )
				{
					e.Cancel = true;
					R.SelectedIndex = index;
				}
			}
			catch( Exception )
			{
			}
		}
		
		private void RD( object sender, System.ComponentModel.CancelEventArgs e )
		{
			try
			{
				// The backward mirror of QD: from page 5, with pages 4 and 3 tagged, index ends at
				// 2, and page 2 is selected instead of page 4. Any exception is swallowed, leaving
				// e.Cancel as set so far.
				int index = R.SelectedIndex;
				while( index-- > 0 && R.WizardPages[ index ].Tag != null && R.WizardPages[ index ].Tag.Equals( DO.M( 16794 ) ) );
				
				if( index != R.SelectedIndex - 1 )
				{
					e.Cancel = true;
					R.SelectedIndex = index;
				}
			}
			catch( Exception )
			{
			}
		}
		
		private void DD( object sender, EventArgs e )
		{
			// Runs only after the user confirms in GD; setting VY makes BD and FD return at once,
			// so nothing more is written.
			if( GD() == false )
				return;
			
			VY = true;
			Hide();
			Owner.Enabled = true;
		}
		
		private bool GD()
		{
			string message = DO.M( 368515 );
			// Picks the French prompt when JRM.C is French; only a Yes answer returns true.
			if( JRM.C == BLM.French )
				message = DO.M( 368628 );

			if( MessageBox.Show( message, DO.M( 15070 ) + HRM.A,
				MessageBoxButtons.YesNo ) == DialogResult.Yes )
			{
				return true;
			}

			return false;
		}

		private void OD( object sender, EventArgs e )
		{
		}
		
		private void HD( object sender, EventArgs e )
		{
		}
		
		private void ZD( object sender, EventArgs e )
		{
			// RL makes this page load once; BD clears it, so the next visit reads UD again.
			if( RL == true )
				return;
			
			RL = true;
			
			// Finish is disabled whenever CY is set; with JY set, Back is disabled on this page.
			if( CY )
				R.EnableFinishButton = WizardControl.Status.No;
			else
				R.EnableFinishButton = WizardControl.Status.Yes;
				
			R.EnableNextButton = WizardControl.Status.No;
		
			if( JY == true )
				R.EnableBackButton = WizardControl.Status.No;

			XE.Text = UD.HA( DO.M( 26 ), DO.M( 43 ) ).ToString();
			KE.Text = UD.HA( DO.M( 26 ), DO.M( 65 ) ).ToString();
			
			if( XE.Text.Length != 0 )
			{
				// The window title changes only when a name was loaded; English and other
				// languages use different prefixes before XE and KE.
				if( JRM.C == BLM.English )
				{
					Text = DO.M( 368758 ) + XE.Text + DO.M( 62 ) + KE.Text;
				}
				else
				{
					Text = DO.M( 368821 ) + XE.Text + DO.M( 62 ) + KE.Text;
				}
			}

			ES.Text = UD.HA( DO.M( 26 ), DO.M( 368884 ) ).ToString();

			String selection = UD.HA( DO.M( 26 ), DO.M( 368899 ) ).ToString();

			// The stored value checks one of three radio buttons, and an unknown value unchecks
			// all three. BD writes DO.M(39580) whenever neither TA nor BA is checked.
			if( selection.Equals( DO.M( 6381 ) ) )
			{
				TA.Checked = true;
			}
			else if( selection.Equals( DO.M( 19347 ) ) )
			{
				BA.Checked = true;
			}
			else if( selection.Equals( DO.M( 39580 ) ) )
			{
				EC.Checked = true;
			}
			else
			{
				TA.Checked = false;
				BA.Checked = false;
				EC.Checked = false;
			}
			
			OA.SelectedIndex = OA.Items.IndexOf( UD.HA( DO.M( 26 ), DO.M( 368922 ) ) );

			int storedId = System.Convert.ToInt32( UD.HA( DO.M( 26 ), DO.M( 19147 ) ) );
			String dateText = UD.HA( DO.M( 26 ), DO.M( 368933 ) ).ToString();
			
			// 555555555 and 0 both count as no stored id, so the boxes stay empty.
			if(storedId == 555555555 || storedId == 0)
			{
				TE.Text = "";
				BE.Text = "";
				FE.Text = "";
			}
			else
			{
				String idText = System.Convert.ToString( storedId );
				
				// An 8-digit id is made nine long by putting DO.M(2461) in front, the same prefix
				// BD uses for month and day. Any result other than nine characters leaves the
				// boxes as they were.
				if( idText.Length == 8 )
					idText = DO.M( 2461 ) + idText;
					
				if( idText.Length == 9 )
				{
					TE.Text = idText.Substring( 0, 3 );
					BE.Text = idText.Substring( 3, 3 );
					FE.Text = idText.Substring( 6, 3 );
				}
			}
			
			// The stored date is split as four characters of year, two of month and two of day; a
			// month of 3 selects index 2.
			if( dateText.Length == 8 )
			{
				WE.Text = dateText.Substring( 0, 4 );
				int month = System.Convert.ToInt32( dateText.Substring( 4, 2 ) );
				int day = System.Convert.ToInt32( dateText.Substring( 6, 2 ) );
				KX.SelectedIndex = month - 1;
				RE.SelectedIndex = day - 1;
			}
			
			// After loading, Next depends only on the names and id being present, not on JD's
			// fuller checks.
			if( XE.Text.Length == 0 || KE.Text.Length == 0 || 
				TE.Text.Length == 0 || BE.Text.Length == 0 || FE.Text.Length == 0 )
					R.EnableNextButton = WizardControl.Status.No;
			else
					R.EnableNextButton = WizardControl.Status.Yes;

			// The snapshots let BD write names and id only when they change; PY returns to -1 and
			// AY to false until a duplicate prompt is answered again.
			EY = XE.Text; // save state values
			YY = KE.Text;
			
			MY = storedId; // save employer identification values
			PY = -1;
			AY = false;
		}
		
		private void TD( string firstPart, string secondPart )
		{
			string caption = DO.M( 15070 );
			// The caption changes when SO.HE is set, and the title goes to both the form and the
			// wizard.
			if( global::A.SO.HE )
				caption = DO.M( 18904 );

			if( JRM.C == BLM.English )
			{
				Text = R.Title = caption + HRM.A + DO.M( 368956 ) + firstPart + DO.M( 62 ) + secondPart;
			}
			else
				Text = R.Title = caption + HRM.A + DO.M( 369001 ) + firstPart + DO.M( 62 ) + secondPart;
		}

		private void BD( object sender, EventArgs e )
		{
			// RL is cleared before the VY check, so ZD reloads on the next visit even when saving
			// is skipped.
			RL = false;
			if( VY )
				return;
			
			Cursor = Cursors.WaitCursor;

			TD( XE.Text, KE.Text );
			
			if( TE.Text.Length != 0 || BE.Text.Length != 0 || FE.Text.Length != 0 )
			{
				String idText = TE.Text + BE.Text + FE.Text;
				int enteredId = System.Convert.ToInt32( idText );
				
				// The joined id must be nine characters, non-zero and accepted by EDS.IJ, or
				// DBY.DQ is shown and nothing is saved for the id.
				if( idText.Length != 9 || enteredId == 0 || !EDS.IJ( enteredId ) )
					UD.VS( RBY.VA, DBY.DQ );
				else
				{
					// Only a changed id is written; UD.GE is set both before and after the write
					// under DO.M(19147).
					if( MY != enteredId )
					{
						int previousId = MY;

						SY = true;
						UD.GE = enteredId;
						UD.HP( DO.M( 26 ), DO.M( 19147 ), 0, enteredId ); 
						UD.GE = enteredId;
						MY = enteredId;
						
						// With a linked record, the new id is written under DO.M(19328) there. If
						// AY is true the ids swap. For example, with MY 111111111 and entered
						// 222222222, UD's DO.M(19328) gets 111111111, the linked record's own id
						// becomes 111111111, and PY keeps it.
						if( UD.TY )
						{
							if( UD.BY != -1 )
							{
								HRM linked = UD.FY;
								linked.HP( DO.M( 26 ), DO.M( 19328 ), 0, enteredId );
								
								if( AY == true )
								{
									UD.HP( DO.M( 26 ), DO.M( 19328 ), 0, previousId );
									linked.GE = previousId;
									linked.HP( DO.M( 26 ), DO.M( 19147 ), 0, previousId ); 
									linked.GE = previousId;
									PY = previousId;
								}
							}
						}
					}
				}
			}

			// Name fields are written only when they differ from the snapshot, and the linked
			// record gets them under different keys.
			if( !EY.Equals( XE.Text ) )
			{
				UD.HP( DO.M( 26 ), DO.M( 43 ), 0, XE.Text );
				
				if( UD.TY )
				{
					if( UD.BY != -1 )
						UD.HP( UD.BY, DO.M( 26 ), DO.M( 30309 ), 0, XE.Text );
				}
			}
			
			if( !YY.Equals( KE.Text ) )
			{
				UD.HP( DO.M( 26 ), DO.M( 65 ), 0, KE.Text );
				
				if( UD.TY )
				{
					if( UD.BY != -1 )
						UD.HP( UD.BY, DO.M( 26 ), DO.M( 37415 ), 0, KE.Text );
				}
			}

			// ES and the radio selection are written on every pass, whether changed or not.
			UD.HP( DO.M( 26 ), DO.M( 368884 ), 0, ES.Text );
			
			if( TA.Checked )
				UD.HP( DO.M( 26 ), DO.M( 368899 ), 0, DO.M( 6381 ) );
			else if( BA.Checked )
				UD.HP( DO.M( 26 ), DO.M( 368899 ), 0, DO.M( 19347 ) );
			else
				UD.HP( DO.M( 26 ), DO.M( 368899 ), 0, DO.M( 39580 ) );
			
			if( OA.SelectedIndex != -1 )
				UD.HP( DO.M( 26 ), DO.M( 368922 ), 0, OA.SelectedItem );
				
			// License DATE
			
			if( WE.Text.Length == 4 &&
				KX.SelectedIndex != -1 &&
				RE.SelectedIndex != -1 )
			{
				// Single-digit months and days get DO.M(2461) in front: index 2 gives that prefix
				// followed by 3, and index 11 gives 12 with no prefix.
				String month = ( KX.SelectedIndex < 9 ? DO.M( 2461 ) : "" ) + System.Convert.ToString( KX.SelectedIndex + 1 );
				String day = ( RE.SelectedIndex < 9 ? DO.M( 2461 ) : "" ) + System.Convert.ToString( RE.SelectedIndex + 1 );
				String storedDate = UD.HA( DO.M( 26 ), DO.M( 368933 ) ).ToString();

				String newDate = WE.Text + month + day;
				
				// An unchanged date is not written; a changed one sets SY and is mirrored to the
				// linked record.
				if( newDate.Equals( storedDate ) == false )
				{
					UD.HP( DO.M( 26 ), DO.M( 368933 ), 0, newDate );
					
					SY = true;
					
					if( UD.TY )
					{
						if( UD.BY != -1 )
							UD.HP( UD.BY, DO.M( 26 ), DO.M( 369046 ), 0, newDate );
					}
				}
			}

			// SL's state goes under section DO.M(17849) and has no linked-record copy.
			UD.HP( DO.M( 17849 ), DO.M( 369065 ), SL.Checked ? DO.M( 6381 ) : DO.M( 19347 ) );
			
			Cursor = Cursors.Default;
		}

		private void FD( object sender, EventArgs e )
		{
			// After DD this does nothing; otherwise DL is cleared so YG reloads the page on the
			// next visit.
			if( VY )
				return;
			
			DL = false;
			
			try
			{
				Cursor = Cursors.WaitCursor;
				
				// EMPLOYER

				if( ZM.SelectedItem != null )
				{
					if( ZM.SelectedIndex != -1 ) 
					{
						// One of these seven employer choices gives page IS the tag DO.M(297); any
						// other choice gives it DO.M(16794), which QD and RD skip, so this choice
						// decides whether IS is shown.
						if( ZM.SelectedItem.Equals( DO.M( 25935 ) ) ||
							ZM.SelectedItem.Equals( DO.M( 25990 ) ) ||
							ZM.SelectedItem.Equals( DO.M( 25637 ) ) ||
							ZM.SelectedItem.Equals( DO.M( 25563 ) ) ||
							ZM.SelectedItem.Equals( DO.M( 25596 ) ) ||
							ZM.SelectedItem.Equals( DO.M( 26033 ) ) ||
							ZM.SelectedItem.Equals( DO.M( 25688 ) ) )
						{
							IS.Tag = DO.M( 297 );
						}
						else
						{
							IS.Tag = DO.M( 16794 );
						}
					}
				}
				
				UD.HP( DO.M( 26 ), DO.M( 17230 ), 0, RY.Text );
				UD.HP( DO.M( 26 ), DO.M( 369076 ), 0, JN.Text );
				UD.HP( DO.M( 26 ), DO.M( 369091 ), 0, CN.Text );
				UD.HP( DO.M( 26 ), DO.M( 369112 ), 0, QY.Text );
				UD.HP( DO.M( 26 ), DO.M( 369133 ), 0, MS.Text );
				UD.HP( DO.M( 26 ), DO.M( 369144 ), 0, NJ.Text );
				UD.HP( DO.M( 26 ), DO.M( 369149 ), 0, SC.Text );
				UD.HP( DO.M( 26 ), DO.M( 17244 ), 0, GY.SelectedItem );
				
				// full EMPLOYER ADDRESS
				
				if( FM.Text.Length == 3 && UP.Text.Length == 3 )
				{
					// The code is saved only when both parts have three characters; otherwise an
					// empty string replaces the stored value.
					String code = FM.Text + UP.Text;
					UD.HP( DO.M( 26 ), DO.M( 16910 ), 0, code );
				}
				else
				{
					UD.HP( DO.M( 26 ), DO.M( 16910 ), 0, "" );
				}
					
				// full EMPLOYER CONTACT PHONE
				
				if( YP.Text.Length == 3 && TM.Text.Length == 3 && MP.Text.Length == 4 )
				{
					// A phone is saved only as 3+3+4 = 10 characters, the length YG needs to split
					// it back.
					String contactPhone = YP.Text + TM.Text + MP.Text;
					UD.HP( DO.M( 26 ), DO.M( 219433 ), 0, contactPhone );
				}
				else
				{
					UD.HP( DO.M( 26 ), DO.M( 219433 ), 0, "" );
				}
				
				// full EMPLOYER PAYER PHONE
				
				if( EP.Text.Length == 3 && BM.Text.Length == 3 && PP.Text.Length == 4 )
				{
					String payerPhone = EP.Text + BM.Text + PP.Text;
					UD.HP( DO.M( 26 ), DO.M( 219463 ), 0, payerPhone );

					// full EMPLOYER PAYER PHONE EXTENSION

					if( QN.Text.Length != 0 )
					{
						int extension = 0;
						// An extension that does not parse as an int is not written, so the old
						// stored value stays.
						if( int.TryParse( QN.Text, out extension ) )
						{
							UD.HP( DO.M( 26 ), DO.M( 369162 ), 0, QN.Text );
						}
					}
					else
					{
						UD.HP( DO.M( 26 ), DO.M( 369162 ), 0, "" );
					}
				}
				else
				{
					// Without a full payer phone, both the phone and its extension are cleared.
					UD.HP( DO.M( 26 ), DO.M( 219463 ), 0, "" );
					UD.HP( DO.M( 26 ), DO.M( 369162 ), 0, "" );
				}

				if( ZM.SelectedItem != null )
				{
					if( ZM.SelectedIndex != -1 )
					{
						// ZM is written only when it differs from the stored value, mirrored when
						// UD.TY is set, and marks SY.
						if( ZM.SelectedItem.Equals( UD.HA( DO.M( 26 ), DO.M( 25516 ) ) ) == false )
						{
							UD.HP( DO.M( 26 ), DO.M( 25516 ), 0, ZM.SelectedItem );
							
							if( UD.TY )
								UD.HP( UD.BY, DO.M( 26 ), DO.M( 25516 ), 0, ZM.SelectedItem );
								
							SY = true;
						}
					}
				}
				
				if( ZM.SelectedItem != null )
				{
					// For DO.M(25935), UD.KY runs, and with CY set one NLM per record is built
					// once and kept in XY or KY until PD releases it.
					if( ZM.SelectedItem.Equals( DO.M( 25935 ) ) )	
					{
						UD.KY();
						
						if( CY && XY == null )
							XY = new NLM( UD );
						
						if( UD.TY )
						{
							HRM linked = UD.FY;
							if( linked != null )
							{
								linked.KY();
								
								if( CY && KY == null )
									KY = new NLM( linked );
							}
						}
					}
				}
				
				if( BY.SelectedIndex != -1 )
				{
					if( BY.SelectedItem.Equals( UD.HA( DO.M( 26 ), DO.M( 369173 ) ) ) == false )
						UD.HP( DO.M( 26 ), DO.M( 369173 ), 0, BY.SelectedItem );
				}
				
				// PREPARER
				
				if( UM.SelectedIndex != -1 )
				{
					if( UM.SelectedItem.Equals( UD.HA( DO.M( 26 ), DO.M( 369186 ) ) ) == false )
						UD.HP( DO.M( 26 ), DO.M( 369186 ), 0, UM.SelectedItem );
				}
				
				// PRESENTATION
				
				if( YW.Checked )
					UD.HP( DO.M( 26 ), DO.M( 369201 ), DO.M( 6381 ) );
				else if( EW.Checked )
					UD.HP( DO.M( 26 ), DO.M( 369201 ), DO.M( 19347 ) );
					
				// RETURN DATE
				
				if( AW.Checked )
				{
					// The return date is written as year, padded month and padded day, the
					// eight-character layout YG reads back.
					string value = Convert.ToString( PW.Value.Year ) +
						( ( PW.Value.Month < 10 ) ? DO.M( 2461 ) : "" ) + Convert.ToString( PW.Value.Month ) +
						( ( PW.Value.Day < 10 ) ? DO.M( 2461 ) : "" ) + Convert.ToString( PW.Value.Day );
					UD.HP( DO.M( 26 ), DO.M( 369212 ), value );
				}
				else
				{
					UD.HP( DO.M( 26 ), DO.M( 369212 ), "" );
				}
				
				Cursor = Cursors.Default;
			}
			catch( Exception )
			{
				// Any exception ends the remaining writes silently but still restores the cursor.
				Cursor = Cursors.Default;
			}
		}

		private void EG()
		{
			// Next needs RY, a GY choice, both three-character code parts and a ZM choice.
			if( RY.Text.Length != 0 &&
				GY.SelectedIndex != -1 &&
				FM.Text.Length == 3 && UP.Text.Length == 3 &&
				ZM.SelectedIndex != -1 )
					R.EnableNextButton = WizardControl.Status.Yes;
			else
				R.EnableNextButton = WizardControl.Status.No;
		}

		private void YG( object sender, EventArgs e )
		{
			// DL works as RL does for ZD, and FD clears it.
			if( DL == true )
				return;

			DL = true;
			
			if( CY )
				R.EnableFinishButton = WizardControl.Status.No;
			else
				R.EnableFinishButton = WizardControl.Status.Yes;
				
			R.EnableNextButton = WizardControl.Status.No;
			
			String value;
			
			
			// EMPLOYER

			String fallbackName = UD.HA( DO.M( 26 ), DO.M( 369223 ) ).ToString();
			String storedName = UD.HA( DO.M( 26 ), DO.M( 369112 ) ).ToString();
			
			// With GR set, an empty stored name falls back to the value under DO.M(369223).
			if( GR == true && storedName.Length == 0 && fallbackName.Length > 0 )
			{
				QY.Text = fallbackName;
			}
			else
			{
				QY.Text = storedName;
			}
			JN.Text = UD.HA( DO.M( 26 ), DO.M( 369076 ) ).ToString();
			CN.Text = UD.HA( DO.M( 26 ), DO.M( 369091 ) ).ToString();
			MS.Text = UD.HA( DO.M( 26 ), DO.M( 369133 ) ).ToString();
			SC.Text = UD.HA( DO.M( 26 ), DO.M( 369149 ) ).ToString();
			NJ.Text = UD.HA( DO.M( 26 ), DO.M( 369144 ) ).ToString();
			RY.Text = UD.HA( DO.M( 26 ), DO.M( 17230 ) ).ToString();

			// When no value is stored, fields fall back to JRM.V, if it exists.
			if( RY.Text.Length == 0 && JRM.V != null )
			{
				RY.Text = JRM.V.EE;
			}
			
			GY.SelectedIndex = GY.Items.IndexOf( UD.HA( DO.M( 26 ), DO.M( 17244 ) ) );
			
			if( GY.SelectedIndex == -1 && JRM.V != null )
			{
				GY.SelectedIndex = GY.Items.IndexOf( UD.XM( JRM.V.YE ) );
			}
			
			// EMPLOYER ADDRESS

			value = UD.HA( DO.M( 26 ), DO.M( 16910 ) ).ToString();
						
			if( value.Length == 6 )
			{
				FM.Text = value.Substring( 0, 3 );
				UP.Text = value.Substring( 3, 3 );
			}
			
			// EMPLOYER CONTACT PHONE
			
			value = UD.HA( DO.M( 26 ), DO.M( 219433 ) ).ToString();
						
			if( value.Length == 10 )
			{
				YP.Text = value.Substring( 0, 3 );
				TM.Text = value.Substring( 3, 3 );
				MP.Text = value.Substring( 6, 4 );
			}
			
			// EMPLOYER PAYER PHONE
			
			value = UD.HA( DO.M( 26 ), DO.M( 219463 ) ).ToString();
						
			if( value.Length == 10 )
			{
				EP.Text = value.Substring( 0, 3 );
				BM.Text = value.Substring( 3, 3 );
				PP.Text = value.Substring( 6, 4 );
			}
			
			// EMPLOYER PAYER PHONE EXTENSION
			QN.Text = UD.HA( DO.M( 26 ), DO.M( 369162 ) ).ToString();
			
			
			// NZ is applied to the stored value before the lookup; a value not in the list leaves
			// the index at -1.
			ZM.SelectedIndex = ZM.Items.IndexOf( NZ( UD.HA( DO.M( 26 ), DO.M( 25516 ) ) ) );
			
			if( ZM.SelectedIndex == -1 && JRM.V != null )
			{
				ZM.SelectedIndex = ZM.Items.IndexOf( NZ( JRM.V.YE ) );
			}
			
			// PAYER
			
			BY.SelectedIndex = BY.Items.IndexOf( NZ( UD.HA( DO.M( 26 ), DO.M( 369173 ) ) ) );

			
			// PREPARER
			
			UM.SelectedIndex = UM.Items.IndexOf( NZ( UD.HA( DO.M( 26 ), DO.M( 369186 ) ) ) );
			

			// PRESENTATION
			
			YW.Checked = UD.GA( DO.M( 26 ), DO.M( 369201 ) ).Equals( DO.M( 6381 ) );
			// A stored value that matches neither option leaves both buttons unchecked.
			EW.Checked = UD.GA( DO.M( 26 ), DO.M( 369201 ) ).Equals( DO.M( 19347 ) );
			
			
			// RETURN DATE
			
			value = UD.GA( DO.M( 26 ), DO.M( 369212 ) );
						
			// Only an eight-character stored value checks AW and sets the picker; any other length
			// unchecks AW.
			if( value.Length == 8 )
			{
				int month = System.Convert.ToInt32( value.Substring( 4, 2 ) );
				int day = System.Convert.ToInt32( value.Substring( 6, 2 ) );
				int year = System.Convert.ToInt32( value.Substring( 0, 4 ) );
				
				AW.Checked = true;
				PW.Value = new DateTime( year, month, day );
			}
			else
			{
				AW.Checked = false;
			}

			UL.Text = UD.GA( DO.M( 26 ), DO.M( 369240 ) );
			
			// EG decides Next from the values just loaded.
			EG();
		}

		private void MG()
		{
			if( WC.SelectedIndex == -1 )
				return;
				
			R.EnableNextButton = WizardControl.Status.No;
		
			// A WC choice above 1 always enables Next. Choices 0 and 1 need an amount of at least
			// 1 from SG.W, unless GS is checked; for example 0.5 with GS unchecked leaves Next
			// off.
			if( WC.SelectedIndex > 1 )
			{
				R.EnableNextButton = WizardControl.Status.Yes;
				return;
			}
			
			if( WC.SelectedIndex != -1 )
			{
				double amount = 0;
				
				if( AM.Text.Length != 0 )
					amount = global::A.SG.W( AM.Text );
					
				if( amount < 1 && GS.Checked == false )
				{
					R.EnableNextButton = WizardControl.Status.No;
					return;
				}
				
				R.EnableNextButton = WizardControl.Status.Yes;
			}
		}

		// EMAIL / URL valid values...
		
		public bool PG( string U )
		{
			// The first and last characters must be a letter or digit, and no '#' or '&' may
			// appear: "a.b" passes, "a&b" fails.
			char[] chars = U.ToCharArray();
			int last = chars.Length - 1;
			
			if( ( !Char.IsLetter( chars[ last ] ) && !Char.IsNumber( chars[ last ] ) ) ||
				( !Char.IsLetter( chars[ 0 ] )  && !Char.IsNumber( chars[ 0 ] ) ) )
			{
				return false;
			}
			
			for( int i = 0; i <= last; i++ )
			{
				if( chars[ i ] == '#' )
					return false;	

				if( chars[ i ] == '&' )
					return false;	
			}
			
			return true;
		}
		
		private bool AG( string U )
		{
			// The first character must be a letter and the last a letter or '.'; digits, slashes
			// and '&' are refused, so "abc." passes and "ab1" fails.
			char[] chars = U.ToCharArray();
			int last = chars.Length - 1;
			
			if( ( !Char.IsLetter( chars[ last ] ) && chars[ last ] != '.' ) || 
				!Char.IsLetter( chars[ 0 ] ) )
			{
				return false;
			}
			
			if( chars[ 0 ] == '.' )
			{
				return false;
			}
			
			for( int i = 0; i <= last; i++ )
			{
				if( Char.IsNumber( chars[ i ] ) )
					return false;

				if( chars[ i ] == '\\' || chars[ i ] == '/' )
					return false;	

				if( chars[ i ] == '&' )
					return false;	
		
			}
			
			return true;
		}
		
		private bool SG( string U )
		{
			// Refuses any '&'; an empty string returns true.
			char[] chars = U.ToCharArray();
			
			for( int last = chars.Length - 1, i = 0; i <= last; i++ )
			{
				if( chars[ i ] == '&' )
					return false;	
			}
			
			return true;
		}
		
		private bool XG( string U )
		{
			// Refuses '&', '\' and '/'; an empty string returns true.
			char[] chars = U.ToCharArray();
			
			for( int last = chars.Length - 1, i = 0; i <= last; i++ )
			{
				if( chars[ i ] == '\\' || chars[ i ] == '/' )
					return false;	

				if( chars[ i ] == '&' )
					return false;	
			}
			
			return true;
		}
	}
}
