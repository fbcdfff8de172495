/*
 * Builds four drop-down menus for the form and switches a fixed set of their entries on or off.
 * JS, CS, IS and RS each create a top-level ToolStripMenuItem with its children, tag most items
 * with a b object made from two DO.M strings, and choose a layout from SO.ZE, SO.HE and, in IS,
 * global::A.HA.A. JS keeps both of its layouts in YM and PM, IS keeps three items in UY, EY and D,
 * and RS keeps TE, FE and BE. VS finds items by position, so its offsets must stay in step with
 * the order of the arrays JS builds. WS, QS and LS are click handlers that each show one modal
 * dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
	public partial class a : Form, CA, IA
	{
		/// <summary>
		/// Sets the Enabled flag on the second to fourth top-level items of HE, on seven entries in
		/// the first item's drop-down and on GL controls in LY. It then empties LY and calls BS
		/// with the opposite flag, followed by FV. The first top-level item itself is not changed;
		/// only its children are.
		/// </summary>
		private void VS( bool enabled )
		{
			ToolStripMenuItem toolStripMenuItem = this.HE.Items[ 0 ] as ToolStripMenuItem;
			ToolStripMenuItem toolStripMenuItem2 = this.HE.Items[ 1 ] as ToolStripMenuItem;
			ToolStripMenuItem toolStripMenuItem3 = this.HE.Items[ 2 ] as ToolStripMenuItem;
			ToolStripMenuItem toolStripMenuItem4 = this.HE.Items[ 3 ] as ToolStripMenuItem;

			// The offset follows the two JS layouts. YM has no DX entry (item3) before item5, so
			// it starts at 2, while PM starts at 3. Traced: with SO.ZE, indices 2,4,5,7,8,9,10 in
			// YM give JS's items 5 to 11; without it, indices 3,5,6,8,9,10,11 in PM give the same
			// items, and both sets pass over every separator.
			int bltopt = ( SO.ZE )? 2 : 3;
			
			// Each index must land on a menu item and not a ToolStripSeparator. Otherwise the as
			// cast yields null and the Enabled assignments below throw NullReferenceException.
			ToolStripMenuItem toolStripMenuItem5 = toolStripMenuItem.DropDownItems[ bltopt + 0 ] as ToolStripMenuItem;
			ToolStripMenuItem toolStripMenuItem6 = toolStripMenuItem.DropDownItems[ bltopt + 2 ] as ToolStripMenuItem;
			ToolStripMenuItem toolStripMenuItem7 = toolStripMenuItem.DropDownItems[ bltopt + 3 ] as ToolStripMenuItem;
			ToolStripMenuItem toolStripMenuItem8 = toolStripMenuItem.DropDownItems[ bltopt + 5 ] as ToolStripMenuItem;
			ToolStripMenuItem toolStripMenuItem9 = toolStripMenuItem.DropDownItems[ bltopt + 6 ] as ToolStripMenuItem;
			ToolStripMenuItem toolStripMenuItem10 = toolStripMenuItem.DropDownItems[ bltopt + 7 ] as ToolStripMenuItem;
			ToolStripMenuItem toolStripMenuItem11 = toolStripMenuItem.DropDownItems[ bltopt + 8 ] as ToolStripMenuItem;
			
			toolStripMenuItem2.Enabled = enabled;
			toolStripMenuItem3.Enabled = enabled;
			toolStripMenuItem4.Enabled = enabled;
			toolStripMenuItem5.Enabled = enabled;
			toolStripMenuItem6.Enabled = enabled;
			
			// Without SO.HE, only the flag of the ninth-offset entry is set here. With SO.HE, the
			// seventh entry's Tag is rebuilt using the same SO.ZE choice JS makes, so the first
			// string of its b pair still matches the text JS gave the item.
			if( !SO.HE ) {
				toolStripMenuItem11.Enabled = enabled;
			} else {
				if( SO.ZE ) {
					toolStripMenuItem7.Tag = new b( DO.M( 19559 ), DO.M( 19608 ) );
				} else {
					toolStripMenuItem7.Tag = new b( DO.M( 19667 ), DO.M( 19690 ) );
				}
			}
			
			toolStripMenuItem7.Enabled = enabled;
			toolStripMenuItem8.Enabled = enabled;
			toolStripMenuItem9.Enabled = enabled;
			toolStripMenuItem10.Enabled = enabled;
			toolStripMenuItem11.Enabled = enabled;
			
			// The loop starts at index 2 and stops two short of the end, so the first two and last
			// two controls in LY are not touched. Controls that are not GL fail the as cast and
			// are skipped. With four or fewer controls the loop body never runs.
			for( int gltint = 2; gltint < this.LY.Controls.Count - 2; gltint ++ ) {
				GL gl = this.LY.Controls[ gltint ] as GL;
				
				if( gl != null ) {
					gl.Enabled = enabled;
				}
			}
			
			// LY is emptied only after the loop has set the flags. BS then receives the inverse of
			// enabled, and FV runs last.
			this.LY.Controls.Clear();
			BS( !enabled );
			FV();
		}
	
		/// <summary>
		/// Builds the first menu: twelve child entries, each tagged with a b pair, including
		/// item12, whose drop-down is filled from JRM.KY. Both orderings are kept in fields: YM
		/// leaves out item3, item12 and one separator, while PM has every entry. SO.ZE decides
		/// which ordering is attached to the parent.
		/// </summary>
		protected ToolStripMenuItem JS()
		{
			ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem( DO.M( 19731 ) );
			ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem( DO.M( 19742 ), this.RE.Q.Images[5], new EventHandler( this.RX ) );
			ToolStripMenuItem toolStripMenuItem3 = new ToolStripMenuItem( DO.M( 19757 ), this.RE.Q.Images[ 5 ], new EventHandler( this.DX ) );
			ToolStripMenuItem toolStripMenuItem4 = new ToolStripMenuItem( DO.M( 19792 ), this.RE.Q.Images[0], new EventHandler( this.BX ) );
			ToolStripMenuItem toolStripMenuItem5 = new ToolStripMenuItem( DO.M( 19809 ), null, new EventHandler( this.FX ) );
			ToolStripMenuItem toolStripMenuItem6 = new ToolStripMenuItem( DO.M( 19822 ), this.RE.Q.Images[ 6 ], new EventHandler( CK ) );
			ToolStripMenuItem toolStripMenuItem7 = new ToolStripMenuItem( DO.M( 19667 ), null, new EventHandler( GK ) );
			// Items 8 and 9 share IV as their click handler, so IV receives the same call from
			// both and can tell them apart only through sender.
			ToolStripMenuItem toolStripMenuItem8 = new ToolStripMenuItem( DO.M( 19833 ), null, new EventHandler( this.IV ) );
			ToolStripMenuItem toolStripMenuItem9 = new ToolStripMenuItem( DO.M( 19860 ), this.RE.Q.Images[ 1 ], new EventHandler( this.IV ) );
			ToolStripMenuItem toolStripMenuItem10 = new ToolStripMenuItem( DO.M( 19879 ), this.RE.Q.Images[ 11 ], new EventHandler( this.CV ) );
			// The text of item11, and its Tag below, depend on SO.HE rather than SO.ZE.
			ToolStripMenuItem toolStripMenuItem11 = new ToolStripMenuItem( ( SO.HE )? DO.M( 17864 ) : DO.M( 17849 ), this.RE.Q.Images[ 7 ], new EventHandler( RV ) );
			ToolStripMenuItem toolStripMenuItem12 = new ToolStripMenuItem( DO.M( 19894 ), null );
			ToolStripMenuItem toolStripMenuItem13 = new ToolStripMenuItem( DO.M( 19925 ), this.RE.Q.Images[ 4 ], new EventHandler( TK ) );
			toolStripMenuItem.Tag = new b( DO.M( 19731 ), DO.M( 19936 ) );
			toolStripMenuItem2.Tag = new b( DO.M( 19742 ), DO.M( 19953 ) );
			toolStripMenuItem3.Tag = new b( DO.M( 19757 ), DO.M( 19976 ) );
			toolStripMenuItem4.Tag = new b( DO.M( 19792 ), DO.M( 20027 ) );
			toolStripMenuItem5.Tag = new b( DO.M( 19809 ), DO.M( 20048 ) );
			toolStripMenuItem6.Tag = new b( DO.M( 19822 ), DO.M( 20063 ) );
			
			// Under SO.ZE, item7 gets a different text as well as a Tag whose first string matches
			// that text. VS repeats this Tag choice when SO.HE is set.
			if( SO.ZE ) {
				toolStripMenuItem7.Text = DO.M( 19559 );
				toolStripMenuItem7.Tag = new b( DO.M( 19559 ), DO.M( 19608 ) );
			} else {
				toolStripMenuItem7.Tag = new b( DO.M( 19667 ), DO.M( 19690 ) );
			}
			
			toolStripMenuItem8.Tag = new b( DO.M( 19833 ), DO.M( 20088 ) );
			toolStripMenuItem9.Tag = new b( DO.M( 19860 ), DO.M( 20119 ) );
			// Item10's pair uses the same string for both of its parts.
			toolStripMenuItem10.Tag = new b( DO.M( 19879 ), DO.M( 19879 ) );
			
			if( SO.HE ) {
				toolStripMenuItem11.Tag = new b( DO.M( 20144 ), DO.M( 20157 ) );
			} else {
				toolStripMenuItem11.Tag = new b( DO.M( 20166 ), DO.M( 20183 ) );
			}
			
			toolStripMenuItem12.Tag = new b( DO.M( 19894 ), DO.M( 20202 ) );
			toolStripMenuItem13.Tag = new b( DO.M( 20247 ), DO.M( 20264 ) );
			
			// Each JRM.KY entry holds a label and a file path joined by the DO.M(20287) separator.
			// An entry without the separator makes IndexOf return -1, and Substring then throws
			// ArgumentOutOfRangeException.
			foreach( string text in JRM.KY ) {
				string text2 = text.Substring( 0, text.IndexOf( DO.M( 20287 ) ) );
				
				// Every occurrence of DO.M(20290) in the label is replaced by one of two strings,
				// chosen by whether JRM.C equals BLM.INDIVIDUAL.
				if( JRM.C == BLM.INDIVIDUAL ) {
					text2 = text2.Replace( DO.M( 20290 ), DO.M( 20293 ) );
				} else {
					text2 = text2.Replace( DO.M( 20290 ), DO.M( 20304 ) );
				}
				
				// The path begins one character past the position of the first separator. Any
				// later separators remain part of the path.
				string text3 = text.Substring( text.IndexOf( DO.M( 20287 ) ) + 1 );
				
				// Entries whose file does not exist are skipped, so item12's drop-down can end up
				// empty. Each kept item stores its path in Tag and uses WX as its click handler.
				if( File.Exists( text3 ) ) {
					ToolStripMenuItem toolStripMenuItem14 = new ToolStripMenuItem( text2, null, new EventHandler( this.WX ) );
					toolStripMenuItem14.Tag = text3;
					int index = toolStripMenuItem12.DropDownItems.Add( toolStripMenuItem14 );
				}
			}
			
			this.QE = ApplicationStorage.HE();
			// YM and PM hold the same item instances. Only one of the two arrays is added to the
			// parent below, because a ToolStripItem can belong to only one collection at a time.
			this.YM = new ToolStripItem[] { toolStripMenuItem2, toolStripMenuItem4, toolStripMenuItem5, new ToolStripSeparator(), toolStripMenuItem6, toolStripMenuItem7, new ToolStripSeparator(), toolStripMenuItem8, toolStripMenuItem9, toolStripMenuItem10, toolStripMenuItem11, new ToolStripSeparator(), toolStripMenuItem13 };
			this.PM = new ToolStripItem[] { toolStripMenuItem2, toolStripMenuItem3, toolStripMenuItem4, toolStripMenuItem5, new ToolStripSeparator(), toolStripMenuItem6, toolStripMenuItem7, new ToolStripSeparator(), toolStripMenuItem8, toolStripMenuItem9, toolStripMenuItem10, toolStripMenuItem11, new ToolStripSeparator(), toolStripMenuItem12, new ToolStripSeparator(), toolStripMenuItem13 };
			
			if( SO.ZE ) {
				toolStripMenuItem.DropDownItems.AddRange( this.YM );
			} else {
				toolStripMenuItem.DropDownItems.AddRange( this.PM );
			}
			
			// Item4 (BX) is enabled explicitly. VS never touches it, so it stays enabled whatever
			// flag VS is given.
			toolStripMenuItem4.Enabled = true;
			return toolStripMenuItem;
		}
		
		/// <summary>
		/// Builds a second menu of six entries in three groups divided by separators. Each entry is
		/// created disabled and with no click handler. The parent and items 6 and 7 are tagged with
		/// a first string that differs from their own text constant, and item7 uses one string for
		/// both parts of its pair.
		/// </summary>
		protected ToolStripMenuItem CS()
		{
			ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem( DO.M( 20313 ) );
			ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem( DO.M( 20324 ), null );
			ToolStripMenuItem toolStripMenuItem3 = new ToolStripMenuItem( DO.M( 20331 ), null );
			ToolStripMenuItem toolStripMenuItem4 = new ToolStripMenuItem( DO.M( 20340 ), null );
			ToolStripMenuItem toolStripMenuItem5 = new ToolStripMenuItem( DO.M( 20351 ), null );
			ToolStripMenuItem toolStripMenuItem6 = new ToolStripMenuItem( DO.M( 20372 ), null );
			ToolStripMenuItem toolStripMenuItem7 = new ToolStripMenuItem( DO.M( 20385 ), null );
			toolStripMenuItem.Tag = new b( DO.M( 20408 ), DO.M( 20417 ) );
			toolStripMenuItem2.Enabled = false;
			toolStripMenuItem2.Tag = new b( DO.M( 20324 ), DO.M( 20432 ) );
			toolStripMenuItem3.Enabled = false;
			toolStripMenuItem3.Tag = new b( DO.M( 20331 ), DO.M( 20445 ) );
			toolStripMenuItem4.Enabled = false;
			toolStripMenuItem4.Tag = new b( DO.M( 20340 ), DO.M( 20458 ) );
			toolStripMenuItem5.Enabled = false;
			toolStripMenuItem5.Tag = new b( DO.M( 20351 ), DO.M( 20471 ) );
			toolStripMenuItem6.Enabled = false;
			toolStripMenuItem6.Tag = new b( DO.M( 20506 ), DO.M( 20519 ) );
			toolStripMenuItem7.Enabled = false;
			toolStripMenuItem7.Tag = new b( DO.M( 20538 ), DO.M( 20538 ) );
			
			toolStripMenuItem.DropDownItems.AddRange( new ToolStripItem[]{ 
				toolStripMenuItem2, 
				toolStripMenuItem3, 
				toolStripMenuItem4, 
				new ToolStripSeparator(), 
				toolStripMenuItem5, 
				toolStripMenuItem6, 
				new ToolStripSeparator(), 
				toolStripMenuItem7 } );
			return toolStripMenuItem;
		}
		
		/// <summary>
		/// Builds the largest menu from twenty-one child items, three of which (UY, EY and D) are
		/// stored in fields, and attaches one of six orderings. global::A.HA.A decides whether
		/// item5b (LS) is listed. SO.ZE is checked before SO.HE: SO.ZE adds items 14b to 17b, D and
		/// 20b; SO.HE adds the same items plus 12b; with neither set, only 12b and 18b follow the
		/// common items.
		/// </summary>
		protected ToolStripMenuItem IS()
		{
	
			ToolStripMenuItem toolStripMenuItemb = new ToolStripMenuItem( DO.M( 20559 ) );
			ToolStripMenuItem toolStripMenuItem2b = new ToolStripMenuItem( DO.M( 20572 ), this.RE.Q.Images[3], new EventHandler( GV ) );
			ToolStripMenuItem toolStripMenuItem3b = new ToolStripMenuItem( DO.M( 20593 ), null, new EventHandler( this.WS ) );
			ToolStripMenuItem toolStripMenuItem4b = new ToolStripMenuItem( DO.M( 20634 ), null, new EventHandler( this.QS ) );
			ToolStripMenuItem toolStripMenuItem5b = new ToolStripMenuItem( DO.M( 20683 ), null, new EventHandler( this.LS ) );
			ToolStripMenuItem toolStripMenuItem6b = new ToolStripMenuItem( DO.M( 20730 ), null, new EventHandler( RJ ) );
			ToolStripMenuItem toolStripMenuItem7b = new ToolStripMenuItem( DO.M( 20747 ), null, new EventHandler( DJ ) );
			// Item8b has an image but no click handler.
			ToolStripMenuItem toolStripMenuItem8b = new ToolStripMenuItem( DO.M( 20792 ), this.RE.Q.Images[10] );
			this.UY = new ToolStripMenuItem( DO.M( 20811 ), null, new EventHandler( this.WK ) );
			this.EY = new ToolStripMenuItem( DO.M( 20842 ), null, new EventHandler( this.QK ) );
			ToolStripMenuItem toolStripMenuItem9b = new ToolStripMenuItem( DO.M( 20869 ), null, new EventHandler( HV ) );
			ToolStripMenuItem toolStripMenuItem10b = new ToolStripMenuItem( DO.M( 20890 ), null, new EventHandler( ZV ) );
			ToolStripMenuItem toolStripMenuItem11b = new ToolStripMenuItem( DO.M( 20921 ), null, new EventHandler( TV ) );
			ToolStripMenuItem toolStripMenuItem12b = new ToolStripMenuItem( DO.M( 20960 ), this.RE.Q.Images[9], new EventHandler( BV ) );
			ToolStripMenuItem toolStripMenuItem13b = new ToolStripMenuItem( DO.M( 20993 ), null, new EventHandler( YC ) );
			ToolStripMenuItem toolStripMenuItem14b = new ToolStripMenuItem( DO.M( 21030 ), null, new EventHandler( TJ ) );
			ToolStripMenuItem toolStripMenuItem15b = new ToolStripMenuItem( DO.M( 21077 ), null, new EventHandler( BJ ) );
			ToolStripMenuItem toolStripMenuItem16b = new ToolStripMenuItem( DO.M( 21132 ), null, new EventHandler( FJ ) );
			ToolStripMenuItem toolStripMenuItem17b = new ToolStripMenuItem( DO.M( 21167 ), null, new EventHandler( UC ) );
			ToolStripMenuItem toolStripMenuItem18b = new ToolStripMenuItem( DO.M( 21196 ), null, new EventHandler( EC ) );
			this.D = new ToolStripMenuItem( DO.M( 21223 ), null, new EventHandler( this.FS ) );
			ToolStripMenuItem toolStripMenuItem20b = new ToolStripMenuItem( DO.M( 21252 ), null, new EventHandler( UX ) );
			toolStripMenuItemb.Tag = new b( DO.M( 20559 ), DO.M( 21285 ) );
			toolStripMenuItem9b.Tag = new b( DO.M( 20869 ), DO.M( 21300 ) );
			// Items 10b, 11b and 13b, and D further down, are tagged with a first string that is
			// not their own text constant.
			toolStripMenuItem10b.Tag = new b( DO.M( 21325 ), DO.M( 21364 ) );
			toolStripMenuItem11b.Tag = new b( DO.M( 21427 ), DO.M( 21472 ) );
			toolStripMenuItem3b.Tag = new b( DO.M( 20593 ), DO.M( 21539 ) );
			toolStripMenuItem2b.Tag = new b( DO.M( 20572 ), DO.M( 21576 ) );
			toolStripMenuItem4b.Tag = new b( DO.M( 20634 ), DO.M( 21603 ) );
			toolStripMenuItem5b.Tag = new b( DO.M( 20683 ), DO.M( 21652 ) );
			toolStripMenuItem6b.Tag = new b( DO.M( 20730 ), DO.M( 21711 ) );
			toolStripMenuItem7b.Tag = new b( DO.M( 20747 ), DO.M( 21728 ) );
			toolStripMenuItem8b.Tag = new b( DO.M( 20792 ), DO.M( 21797 ) );
			this.UY.Tag = new b( DO.M( 20811 ), DO.M( 21814 ) );
			this.EY.Tag = new b( DO.M( 20842 ), DO.M( 21867 ) );
			toolStripMenuItem13b.Tag = new b( DO.M( 21910 ), DO.M( 21947 ) );
			toolStripMenuItem12b.Tag = new b( DO.M( 20960 ), DO.M( 22000 ) );
			toolStripMenuItem14b.Tag = new b( DO.M( 21030 ), DO.M( 22055 ) );
			toolStripMenuItem15b.Tag = new b( DO.M( 21077 ), DO.M( 22118 ) );
			toolStripMenuItem16b.Tag = new b( DO.M( 21132 ), DO.M( 22183 ) );
			toolStripMenuItem17b.Tag = new b( DO.M( 21167 ), DO.M( 22230 ) );
			toolStripMenuItem18b.Tag = new b( DO.M( 21196 ), DO.M( 22265 ) );
			this.D.Tag = new b( DO.M( 22298 ), DO.M( 22327 ) );
			toolStripMenuItem20b.Tag = new b( DO.M( 21252 ), DO.M( 22362 ) );
			
			// Every ordering begins with 2b, 6b, 7b, 3b and 4b, then lists 9b, 8b, EY, UY, 10b and
			// 11b, and ends with 13b. The three orderings in this branch differ from the three in
			// the else-if chain only by 5b placed after 4b.
			if( !global::A.HA.A ) {
				if( SO.ZE ) {
					toolStripMenuItemb.DropDownItems.AddRange( new ToolStripItem[]{ 
						toolStripMenuItem2b, 
						toolStripMenuItem6b, 
						toolStripMenuItem7b,
						toolStripMenuItem3b,
						toolStripMenuItem4b,
						toolStripMenuItem5b,
						new ToolStripSeparator(),
						toolStripMenuItem9b, 
						toolStripMenuItem8b,
						new ToolStripSeparator(),
						this.EY,
						this.UY,
						new ToolStripSeparator(),
						toolStripMenuItem10b,
						toolStripMenuItem11b,
						new ToolStripSeparator(),
						toolStripMenuItem14b,
						toolStripMenuItem15b,
						toolStripMenuItem16b,
						new ToolStripSeparator(),
						this.D,
						toolStripMenuItem17b,
						toolStripMenuItem18b,
						toolStripMenuItem20b,
						new ToolStripSeparator(),
						toolStripMenuItem13b
					} );
				} else if( SO.HE ) {
					// This is the SO.ZE list with 12b and a separator inserted before D.
					toolStripMenuItemb.DropDownItems.AddRange( new ToolStripItem[]{ 
						toolStripMenuItem2b,
						toolStripMenuItem6b, 
						toolStripMenuItem7b,
						toolStripMenuItem3b,
						toolStripMenuItem4b,
						toolStripMenuItem5b,
						new ToolStripSeparator(),
						toolStripMenuItem9b, 
						toolStripMenuItem8b,
						new ToolStripSeparator(),
						this.EY,
						this.UY,
						new ToolStripSeparator(),
						toolStripMenuItem10b,
						toolStripMenuItem11b,
						new ToolStripSeparator(),
						toolStripMenuItem14b,
						toolStripMenuItem15b,
						toolStripMenuItem16b,
						new ToolStripSeparator(),
						toolStripMenuItem12b,
						new ToolStripSeparator(),
						this.D,
						toolStripMenuItem17b,
						toolStripMenuItem18b,
						toolStripMenuItem20b,
						new ToolStripSeparator(),
						toolStripMenuItem13b
					} );
				} else {
					// Without SO.ZE or SO.HE, items 14b to 17b, D and 20b are not listed, although
					// D is still created, stored and tagged above.
					toolStripMenuItemb.DropDownItems.AddRange( new ToolStripItem[]{ 
						toolStripMenuItem2b,
						toolStripMenuItem6b, 
						toolStripMenuItem7b,
						toolStripMenuItem3b,
						toolStripMenuItem4b,
						toolStripMenuItem5b,
						new ToolStripSeparator(),
						toolStripMenuItem9b, 
						toolStripMenuItem8b,
						new ToolStripSeparator(),
						this.EY,
						this.UY,
						new ToolStripSeparator(),
						toolStripMenuItem10b,
						toolStripMenuItem11b,
						new ToolStripSeparator(),
						toolStripMenuItem12b,
						new ToolStripSeparator(),
						toolStripMenuItem18b,
						new ToolStripSeparator(),
						toolStripMenuItem13b
					} );
				}
			} else if( SO.ZE ) {
				// With HA.A set, these lists match the three above except that 5b is left out.
				toolStripMenuItemb.DropDownItems.AddRange( new ToolStripItem[]{ 
					toolStripMenuItem2b,
					toolStripMenuItem6b, 
					toolStripMenuItem7b,
					toolStripMenuItem3b,
					toolStripMenuItem4b,
					new ToolStripSeparator(),
					toolStripMenuItem9b, 
					toolStripMenuItem8b, 
					new ToolStripSeparator(),
					this.EY,
					this.UY,
					new ToolStripSeparator(),
					toolStripMenuItem10b,
					toolStripMenuItem11b,
					new ToolStripSeparator(),
					toolStripMenuItem14b,
					toolStripMenuItem15b,
					toolStripMenuItem16b,
					new ToolStripSeparator(),
					this.D,
					toolStripMenuItem17b,
					toolStripMenuItem18b,
					toolStripMenuItem20b,
					new ToolStripSeparator(),
					toolStripMenuItem13b
				} );
			} else if( SO.HE ) {
				toolStripMenuItemb.DropDownItems.AddRange( new ToolStripItem[]{ 
					toolStripMenuItem2b,
					toolStripMenuItem6b, 
					toolStripMenuItem7b,
					toolStripMenuItem3b,
					toolStripMenuItem4b,
					new ToolStripSeparator(),
					toolStripMenuItem9b, 
					toolStripMenuItem8b, 
					new ToolStripSeparator(),
					this.EY,
					this.UY,
					new ToolStripSeparator(),
					toolStripMenuItem10b,
					toolStripMenuItem11b,
					new ToolStripSeparator(),
					toolStripMenuItem14b,
					toolStripMenuItem15b,
					toolStripMenuItem16b,
					new ToolStripSeparator(),
					toolStripMenuItem12b,
					new ToolStripSeparator(),
					this.D,
					toolStripMenuItem17b,
					toolStripMenuItem18b,
					toolStripMenuItem20b,
					new ToolStripSeparator(),
					toolStripMenuItem13b
				} );
			} else {
				toolStripMenuItemb.DropDownItems.AddRange( new ToolStripItem[]{ 
					toolStripMenuItem2b,
					toolStripMenuItem6b, 
					toolStripMenuItem7b,
					toolStripMenuItem3b,
					toolStripMenuItem4b,
					new ToolStripSeparator(),
					toolStripMenuItem9b, 
					toolStripMenuItem8b, 
					new ToolStripSeparator(),
					this.EY,
					this.UY,
					new ToolStripSeparator(),
					toolStripMenuItem10b,
					toolStripMenuItem11b,
					new ToolStripSeparator(),
					toolStripMenuItem12b,
					new ToolStripSeparator(),
					toolStripMenuItem18b,
					new ToolStripSeparator(),
					toolStripMenuItem13b
				} );
			}

			return toolStripMenuItemb;
		}
		
		/// <summary>
		/// Shows KR modally, passing it GA, and disposes it after it closes. Passing the form as
		/// owner keeps the dialog above it while it is open.
		/// </summary>
		private void WS( object sender, EventArgs e )
		{
			KR dialog = new KR( this.GA );
			dialog.ShowDialog( this );
			dialog.Dispose();
		}
		
		/// <summary>
		/// Uses the same pattern as WS, showing XG with no constructor argument.
		/// </summary>
		private void QS( object sender, EventArgs e )
		{
			XG dialog = new XG();
			dialog.ShowDialog( this );
			dialog.Dispose();
		}
		
		/// <summary>
		/// Uses the same pattern as WS, showing ZA with no constructor argument.
		/// </summary>
		private void LS( object sender, EventArgs e )
		{
			ZA dialog = new ZA();
			dialog.ShowDialog( this );
			dialog.Dispose();
		}
		
		/// <summary>
		/// Builds a menu with two submenus. The six entries under item2 share AV as their click
		/// handler, and each carries its own Tag string, which together with its text is all that
		/// tells them apart. Item5 starts checked and is kept in TE.
		/// </summary>
		protected ToolStripMenuItem RS()
		{
			ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem( DO.M( 22407 ) );
			ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem( DO.M( 22420 ), this.RE.Q.Images[2] );
			ToolStripMenuItem toolStripMenuItem3 = new ToolStripMenuItem( DO.M( 22429 ), null );
			ToolStripMenuItem toolStripMenuItem4 = new ToolStripMenuItem( DO.M( 22446 ), null, new EventHandler( this.AV ) );
			ToolStripMenuItem toolStripMenuItem5 = new ToolStripMenuItem( DO.M( 22453 ), null, new EventHandler( this.AV ) );
			ToolStripMenuItem toolStripMenuItem6 = new ToolStripMenuItem( DO.M( 22462 ), null, new EventHandler( this.AV ) );
			ToolStripMenuItem toolStripMenuItem7 = new ToolStripMenuItem( DO.M( 22471 ), null, new EventHandler( this.AV ) );
			ToolStripMenuItem toolStripMenuItem8 = new ToolStripMenuItem( DO.M( 22480 ), null, new EventHandler( this.AV ) );
			ToolStripMenuItem toolStripMenuItem9 = new ToolStripMenuItem( DO.M( 22489 ), null, new EventHandler( this.AV ) );
			toolStripMenuItem4.Tag = DO.M( 22498 );
			toolStripMenuItem5.Checked = true;
			toolStripMenuItem5.Tag = DO.M( 22503 );
			this.TE = toolStripMenuItem5;
			toolStripMenuItem6.Tag = DO.M( 22510 );
			toolStripMenuItem7.Tag = DO.M( 22517 );
			toolStripMenuItem8.Tag = DO.M( 22524 );
			toolStripMenuItem9.Tag = DO.M( 22531 );
			// BE and FE are kept in fields and share EJ as their click handler. FE starts checked
			// and is listed first in item3's drop-down.
			this.BE = new ToolStripMenuItem( DO.M( 22538 ), null, new EventHandler( this.EJ ) );
			this.FE = new ToolStripMenuItem( DO.M( 22555 ), null, new EventHandler( this.EJ ) );
			this.FE.Checked = true;
			toolStripMenuItem3.DropDownItems.AddRange( new ToolStripMenuItem[]{ 
				this.FE,
				this.BE
			} );
			toolStripMenuItem2.DropDownItems.AddRange( new ToolStripMenuItem[]{ 
				toolStripMenuItem4,
				toolStripMenuItem5,
				toolStripMenuItem6,
				toolStripMenuItem7,
				toolStripMenuItem8,
				toolStripMenuItem9
			} );
			toolStripMenuItem.DropDownItems.AddRange( new ToolStripMenuItem[]{ 
				toolStripMenuItem2,
				toolStripMenuItem3
			} );
			return toolStripMenuItem;
		}
	}
}
