/*
 * Holds a fixed set of six-column string tables and, depending on which public method is called,
 * sends one of them to the handlers of the static event U, or for three tables to event M along
 * with a row number. Every table is a static field built during type initialization from DO.M
 * lookups, some joined with HRM.A or a number derived from HRM.M, so the first use of MK runs all
 * of those lookups at once. Most methods raise U with one fixed table, a few choose between two
 * tables from flags on JRM.IY or from their argument, and OP maps a string key to one of 37
 * tables, or to RP for one last key, through a dictionary it builds on first use. Handlers get the
 * shared static array itself rather than a copy, and LP rewrites one cell of its table before each
 * send, so changes to a table persist across calls.
 */
using System.Collections.Generic;

namespace A
{
	public partial class MK
	{
		/// <summary>
		/// Signature of U's handlers: they receive one whole table, a rectangular array whose
		/// second dimension is six for every table built here, so handlers can read columns 0 to 5
		/// of any row without a length check on that dimension.
		/// </summary>
		public delegate void EK(string[,] infoList);

		/// <summary>
		/// Raised with a single table by nearly every method here. Apart from OP, the methods
		/// invoke it directly with no null check, so a handler must be attached before any of them
		/// is called; invoking an event that has no subscribers throws NullReferenceException.
		/// </summary>
		public static event MK.EK U;

		/// <summary>
		/// Same as EK plus a row number. UP, DP and GP pass that number through unchanged, and
		/// nothing here checks it against the table's row count, so any range check is left to the
		/// handler.
		/// </summary>
		public delegate void YK(string[,] infoList, int row);

		/// <summary>
		/// Raised only by UP, DP and GP, each without a null check, so a handler must be attached
		/// first. The three tables sent this way all put DO.M(2461) in column 5 of their data rows,
		/// where most tables sent through U put DO.M(237885).
		/// </summary>
		public static event MK.YK M;

		/// <summary>
		/// Row layout used by every table here: row 0 fills columns 0 and 1, sets column 4 to
		/// DO.M(33271) and leaves columns 2, 3 and 5 empty; each later row sets column 5 and
		/// usually all the others. In the later rows, column 4 is DO.M(16794), DO.M(297),
		/// DO.M(16809), DO.M(184767), DO.M(185979) or empty. Many tables end with a row whose
		/// columns 0 and 1 both hold DO.M(142499), as this one does; others end with a row whose
		/// text columns are empty.
		/// </summary>
		private static string[,] infoList01 = new string[,]
		{
			{
				DO.M(237650),
				DO.M(237723),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(237816),
				DO.M(237843),
				DO.M(230737),
				DO.M(237868),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(237890),
				DO.M(237985),
				DO.M(230737),
				DO.M(238106),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(230737),
				DO.M(238123),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList01. The same array instance is sent on every call, so if a handler
		/// edits cells, later calls send the edited table.
		/// </summary>
		public static void CM()
		{
			MK.U(MK.infoList01);
		}

		/// <summary>
		/// Seventeen rows, the longest table that has its own raising method. Unlike most tables,
		/// its column 2 changes from row to row, and the DO.M(241209) row leaves column 3 empty
		/// while still filling columns 4 and 5, with DO.M(185979) in column 4.
		/// </summary>
		private static string[,] infoList02 = new string[,]
		{
			{
				DO.M(238140),
				DO.M(238173),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(238208),
				DO.M(238295),
				DO.M(165438),
				DO.M(19249),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(238374),
				DO.M(238439),
				DO.M(60704),
				DO.M(144414),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(238522),
				DO.M(238625),
				DO.M(19154),
				DO.M(238775),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(238796),
				DO.M(238885),
				DO.M(19154),
				DO.M(230845),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(239025),
				DO.M(239046),
				DO.M(37444),
				DO.M(239063),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(239074),
				DO.M(239167),
				DO.M(19154),
				DO.M(239303),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(239322),
				DO.M(239403),
				DO.M(19154),
				DO.M(239522),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(239541),
				DO.M(239616),
				DO.M(19154),
				DO.M(239673),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(239692),
				DO.M(239781),
				DO.M(19154),
				DO.M(239876),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(239899),
				DO.M(240043),
				DO.M(19154),
				DO.M(240217),
				DO.M(184767),
				DO.M(237885)
			},
			{
				DO.M(240244),
				DO.M(240396),
				DO.M(19154),
				DO.M(240550),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(240577),
				DO.M(240662),
				DO.M(19154),
				DO.M(240749),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(240772),
				DO.M(240835),
				DO.M(19154),
				DO.M(240924),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(240943),
				DO.M(241056),
				DO.M(19154),
				DO.M(241190),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(241209),
				DO.M(241248),
				DO.M(241289),
				"",
				DO.M(185979),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(19154),
				DO.M(241312),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList02; a handler must already be attached to U.
		/// </summary>
		public static void IM()
		{
			MK.U(MK.infoList02);
		}

		/// <summary>
		/// Every data row uses DO.M(26274) in column 2, and the table ends with the common
		/// DO.M(142499) closing row, whose column 3 is DO.M(155623).
		/// </summary>
		private static string[,] infoList03 = new string[,]
		{
			{
				DO.M(241327),
				DO.M(241350),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(241383),
				DO.M(241406),
				DO.M(26274),
				DO.M(241455),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(241474),
				DO.M(241616),
				DO.M(26274),
				DO.M(241856),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(241875),
				DO.M(242027),
				DO.M(26274),
				DO.M(242297),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(242316),
				DO.M(242486),
				DO.M(26274),
				DO.M(242684),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(26274),
				DO.M(155623),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList03 and returns nothing, so callers cannot tell whether any handler
		/// acted on it.
		/// </summary>
		public static void NM()
		{
			MK.U(MK.infoList03);
		}

		/// <summary>
		/// Each data row uses DO.M(243031) in column 2. The same column 2 value appears in
		/// infoList05, infoList18, infoList30 and one row of infoList17, but the row texts here are
		/// separate.
		/// </summary>
		private static string[,] infoList04 = new string[,]
		{
			{
				DO.M(242703),
				DO.M(242786),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(242871),
				DO.M(242942),
				DO.M(243031),
				DO.M(243066),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(243077),
				DO.M(243194),
				DO.M(243031),
				DO.M(243336),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(243347),
				DO.M(243426),
				DO.M(243031),
				DO.M(243525),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(243031),
				DO.M(243544),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList04.
		/// </summary>
		public static void WM()
		{
			MK.U(MK.infoList04);
		}

		/// <summary>
		/// Has the same shape as infoList04: a header, three rows with DO.M(297) in column 4, and a
		/// DO.M(142499) closing row, all with column 2 DO.M(243031).
		/// </summary>
		private static string[,] infoList05 = new string[,]
		{
			{
				DO.M(243559),
				DO.M(243626),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(243737),
				DO.M(243802),
				DO.M(243031),
				DO.M(243919),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(243936),
				DO.M(244013),
				DO.M(243031),
				DO.M(244096),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(244113),
				DO.M(244174),
				DO.M(243031),
				DO.M(244233),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(243031),
				DO.M(244252),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList05.
		/// </summary>
		public static void QM()
		{
			MK.U(MK.infoList05);
		}

		/// <summary>
		/// LM's table when JRM.IY.TY is false. Its first two rows and its DO.M(244481) row appear
		/// unchanged in infoList07. Column 3 of its last row, DO.M(121093), also ends infoList07,
		/// but there it follows different texts in columns 0 and 1.
		/// </summary>
		private static string[,] infoList06 = new string[,]
		{
			{
				DO.M(244267),
				DO.M(244350),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(241383),
				DO.M(241406),
				DO.M(244439),
				DO.M(244466),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(244481),
				DO.M(244534),
				DO.M(244439),
				DO.M(244589),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(244439),
				DO.M(121093),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// LM's table when JRM.IY.TY is true. It is infoList06 with two extra DO.M(16794) rows
		/// inserted after row 1, and its closing row uses DO.M(245026) and DO.M(245113) in place of
		/// the DO.M(142499) pair.
		/// </summary>
		private static string[,] infoList07 = new string[,]
		{
			{
				DO.M(244267),
				DO.M(244350),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(241383),
				DO.M(241406),
				DO.M(244439),
				DO.M(244466),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(244604),
				DO.M(244671),
				DO.M(244439),
				DO.M(244764),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(244779),
				DO.M(244886),
				DO.M(244439),
				DO.M(245011),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(244481),
				DO.M(244534),
				DO.M(244439),
				DO.M(244589),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(245026),
				DO.M(245113),
				DO.M(244439),
				DO.M(121093),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Sends exactly one table. The early return after the TY branch keeps infoList06 from
		/// being sent as well; without it, TY true would raise U twice.
		/// </summary>
		public static void LM()
		{
			if (JRM.IY.TY)
			{
				MK.U(MK.infoList07);
				return;
			}
			MK.U(MK.infoList06);
		}

		/// <summary>
		/// Reachable only through OP, at dictionary index 30. Its last row leaves columns 0 to 4
		/// empty and sets only column 5, as the closing rows of infoList09, infoList10 and
		/// infoList39 do. Other tables that close with empty text still put DO.M(16794) in column
		/// 4.
		/// </summary>
		private static string[,] infoList08 = new string[,]
		{
			{
				DO.M(245226),
				DO.M(245331),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(245505),
				DO.M(245693),
				DO.M(121064),
				DO.M(245955),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(245970),
				DO.M(246091),
				DO.M(121064),
				DO.M(219573),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(246255),
				DO.M(246378),
				DO.M(121064),
				DO.M(246536),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(246551),
				DO.M(246681),
				DO.M(121064),
				DO.M(219549),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(246841),
				DO.M(246964),
				DO.M(121064),
				DO.M(247118),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(247133),
				DO.M(247263),
				DO.M(121064),
				DO.M(247419),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				"",
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 22. Column 3 of its two data rows reuses DO.M(244466) and
		/// DO.M(244589), the same values found in rows 1 and 2 of infoList06.
		/// </summary>
		private static string[,] infoList09 = new string[,]
		{
			{
				DO.M(247434),
				DO.M(247487),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(247558),
				DO.M(247643),
				DO.M(247740),
				DO.M(244466),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(247749),
				DO.M(247860),
				DO.M(247740),
				DO.M(244589),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				"",
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 23. Its two data rows differ in column 2: DO.M(248298)
		/// first, then DO.M(247740), the value infoList09 uses. Row 2's columns 0 and 1 recur in
		/// infoList26.
		/// </summary>
		private static string[,] infoList10 = new string[,]
		{
			{
				DO.M(248008),
				DO.M(248063),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(248126),
				DO.M(248205),
				DO.M(248298),
				DO.M(248325),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(248344),
				DO.M(248451),
				DO.M(247740),
				DO.M(248578),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				"",
				DO.M(237885)
			}
		};

		/// <summary>
		/// Thirteen rows, ending in a row whose columns 0 to 3 are empty but whose column 4 is
		/// DO.M(16794). Rows 3 to 11 have the same columns 0 and 1 as rows 3 to 11 of infoList12
		/// but different column 3 values, so a change to those shared texts must be made in both
		/// tables.
		/// </summary>
		private static string[,] infoList11 = new string[,]
		{
			{
				DO.M(248593),
				DO.M(164819),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(248648),
				DO.M(248737),
				DO.M(218092),
				DO.M(248862),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(248877),
				DO.M(248984),
				DO.M(218092),
				DO.M(249101),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(249116),
				DO.M(249171),
				DO.M(218092),
				DO.M(249232),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(249245),
				DO.M(249302),
				DO.M(218092),
				DO.M(249365),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(249378),
				DO.M(249433),
				DO.M(218092),
				DO.M(249498),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(249511),
				DO.M(249568),
				DO.M(218092),
				DO.M(249623),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(249638),
				DO.M(249713),
				DO.M(218092),
				DO.M(249776),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(249791),
				DO.M(249850),
				DO.M(218092),
				DO.M(249907),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(249922),
				DO.M(249999),
				DO.M(218092),
				DO.M(250064),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(250079),
				DO.M(250136),
				DO.M(218092),
				DO.M(250195),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(250210),
				DO.M(250285),
				DO.M(218092),
				DO.M(250352),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList11.
		/// </summary>
		public static void RM()
		{
			MK.U(MK.infoList11);
		}

		/// <summary>
		/// Same shape as infoList11: thirteen rows with DO.M(218092) in column 2 of each data row,
		/// rows 3 to 5 marked DO.M(16809) in column 4, and a closing row of empty text.
		/// </summary>
		private static string[,] infoList12 = new string[,]
		{
			{
				DO.M(173597),
				DO.M(250367),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(250452),
				DO.M(250507),
				DO.M(218092),
				DO.M(250600),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(250617),
				DO.M(250690),
				DO.M(218092),
				DO.M(250775),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(249116),
				DO.M(249171),
				DO.M(218092),
				DO.M(250792),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(249245),
				DO.M(249302),
				DO.M(218092),
				DO.M(250807),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(249378),
				DO.M(249433),
				DO.M(218092),
				DO.M(250822),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(249511),
				DO.M(249568),
				DO.M(218092),
				DO.M(250837),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(249638),
				DO.M(249713),
				DO.M(218092),
				DO.M(250854),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(249791),
				DO.M(249850),
				DO.M(218092),
				DO.M(250871),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(249922),
				DO.M(249999),
				DO.M(218092),
				DO.M(250888),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(250079),
				DO.M(250136),
				DO.M(218092),
				DO.M(250905),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(250210),
				DO.M(250285),
				DO.M(218092),
				DO.M(250922),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList12.
		/// </summary>
		public static void DM()
		{
			MK.U(MK.infoList12);
		}

		/// <summary>
		/// Both data rows use DO.M(120861) in column 2 and DO.M(297) in column 4. The table closes
		/// with empty text and DO.M(16794) in column 4.
		/// </summary>
		private static string[,] infoList13 = new string[,]
		{
			{
				DO.M(250939),
				DO.M(250992),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(251099),
				DO.M(251160),
				DO.M(120861),
				DO.M(251281),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(251300),
				DO.M(251329),
				DO.M(120861),
				DO.M(251392),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList13.
		/// </summary>
		public static void GM()
		{
			MK.U(MK.infoList13);
		}

		/// <summary>
		/// Row 1 repeats row 0's columns 0 and 1, so the header text comes back as the first data
		/// row. Column 2 is DO.M(26) in every data row, and row 2 is the only one with DO.M(184767)
		/// in column 4.
		/// </summary>
		private static string[,] infoList14 = new string[,]
		{
			{
				DO.M(251411),
				DO.M(251512),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(251411),
				DO.M(251512),
				DO.M(26),
				DO.M(19196),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(251603),
				DO.M(251753),
				DO.M(26),
				DO.M(28604),
				DO.M(184767),
				DO.M(237885)
			},
			{
				DO.M(251905),
				DO.M(252035),
				DO.M(26),
				DO.M(37373),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(252199),
				DO.M(252357),
				DO.M(26),
				DO.M(37394),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(252561),
				DO.M(252717),
				DO.M(26),
				DO.M(230807),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(252889),
				DO.M(253085),
				DO.M(26),
				DO.M(230864),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList14.
		/// </summary>
		public static void OM()
		{
			MK.U(MK.infoList14);
		}

		/// <summary>
		/// HM's fallback table. Its rows 0, 1 and 2 are identical to rows 0, 1 and 3 of infoList19;
		/// it differs in ending with a DO.M(142499) closing row rather than empty text.
		/// </summary>
		private static string[,] infoList15 = new string[,]
		{
			{
				DO.M(253327),
				DO.M(253406),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(241383),
				DO.M(241406),
				DO.M(19154),
				DO.M(253536),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(253555),
				DO.M(253576),
				DO.M(19154),
				DO.M(253613),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(19154),
				DO.M(253632),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Row 2 uses the DO.M(4518) and DO.M(4295) pair in columns 0 and 1, which also appears in
		/// infoList18, infoList21, infoList27, infoList52 and infoList56.
		/// </summary>
		private static string[,] infoList16 = new string[,]
		{
			{
				DO.M(253647),
				DO.M(253754),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(253877),
				DO.M(253920),
				DO.M(19154),
				DO.M(253985),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(4518),
				DO.M(4295),
				DO.M(19154),
				DO.M(254004),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(19154),
				DO.M(254023),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList16. infoList15 is not sent from here; only HM sends it.
		/// </summary>
		public static void ZM()
		{
			MK.U(MK.infoList16);
		}

		/// <summary>
		/// Reached only through OP, at index 32. Column 2 is DO.M(219739) in each data row except
		/// the last one, which uses DO.M(243031).
		/// </summary>
		private static string[,] infoList17 = new string[,]
		{
			{
				DO.M(254038),
				DO.M(254123),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(254232),
				DO.M(254307),
				DO.M(219739),
				DO.M(254412),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(254425),
				DO.M(254510),
				DO.M(219739),
				DO.M(254627),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(254640),
				DO.M(254733),
				DO.M(219739),
				DO.M(254842),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(254855),
				DO.M(254922),
				DO.M(219739),
				DO.M(255017),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(255030),
				DO.M(255123),
				DO.M(219739),
				DO.M(255232),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(255245),
				DO.M(255431),
				DO.M(243031),
				DO.M(255627),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Nine rows, all data rows with DO.M(243031) in column 2. The first two rows are marked
		/// DO.M(16794) in column 4 and the rest DO.M(297), apart from the closing row.
		/// </summary>
		private static string[,] infoList18 = new string[,]
		{
			{
				DO.M(255642),
				DO.M(255713),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(255796),
				DO.M(255837),
				DO.M(243031),
				DO.M(255884),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(255903),
				DO.M(255984),
				DO.M(243031),
				DO.M(256085),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(256104),
				DO.M(256240),
				DO.M(243031),
				DO.M(256384),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(256403),
				DO.M(256452),
				DO.M(243031),
				DO.M(256509),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(256528),
				DO.M(256629),
				DO.M(243031),
				DO.M(256752),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(256771),
				DO.M(256848),
				DO.M(243031),
				DO.M(256947),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(4518),
				DO.M(4295),
				DO.M(243031),
				DO.M(256966),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(243031),
				DO.M(256985),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList18.
		/// </summary>
		public static void TM()
		{
			MK.U(MK.infoList18);
		}

		/// <summary>
		/// Shared by HM and by OP at index 19. Both routes send this same array instance, so an
		/// edit made by a handler reached one way is seen when it is sent the other way. Rows 4 and
		/// 5 switch column 2 to DO.M(17).
		/// </summary>
		private static string[,] infoList19 = new string[,]
		{
			{
				DO.M(253327),
				DO.M(253406),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(241383),
				DO.M(241406),
				DO.M(19154),
				DO.M(253536),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(257000),
				DO.M(257101),
				DO.M(19154),
				DO.M(257247),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(253555),
				DO.M(253576),
				DO.M(19154),
				DO.M(253613),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(257266),
				DO.M(257410),
				DO.M(17),
				DO.M(257566),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(257579),
				DO.M(257711),
				DO.M(17),
				DO.M(257857),
				DO.M(16809),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Sends infoList19 when JRM.IY.AM equals the DO.M(24891) string and infoList15 otherwise.
		/// Equals is called on AM itself, so AM must not be null when HM runs, or the call throws
		/// NullReferenceException before either table is sent.
		/// </summary>
		public static void HM()
		{
			if (JRM.IY.AM.Equals(DO.M(24891)))
			{
				MK.U(MK.infoList19);
				return;
			}
			MK.U(MK.infoList15);
		}

		/// <summary>
		/// Both header cells append HRM.A. A static field initializer runs once, so HRM.A is read
		/// when MK is initialized; later changes to HRM.A do not appear in this table.
		/// </summary>
		private static string[,] infoList20 = new string[,]
		{
			{
				DO.M(257870) + HRM.A,
				DO.M(257939) + HRM.A,
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(258010),
				DO.M(258037),
				DO.M(258086),
				DO.M(258113),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(258124),
				DO.M(258167),
				DO.M(258210),
				DO.M(171931),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(258210),
				DO.M(169069),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList20 as it was built at type initialization.
		/// </summary>
		public static void BM()
		{
			MK.U(MK.infoList20);
		}

		/// <summary>
		/// Row 1 shares columns 0 to 2 with row 1 of infoList20 but has its own column 3 value,
		/// DO.M(258539).
		/// </summary>
		private static string[,] infoList21 = new string[,]
		{
			{
				DO.M(258219),
				DO.M(258363),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(258010),
				DO.M(258037),
				DO.M(258086),
				DO.M(258539),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(4518),
				DO.M(4295),
				DO.M(258210),
				DO.M(258550),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(258210),
				DO.M(150284),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList21.
		/// </summary>
		public static void FM()
		{
			MK.U(MK.infoList21);
		}

		/// <summary>
		/// Sent through M by UP. Row 2 repeats the header's columns 0 and 1, and every data row
		/// puts DO.M(2461) in column 5.
		/// </summary>
		private static string[,] infoList22 = new string[,]
		{
			{
				DO.M(164228),
				DO.M(180472),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(258567),
				DO.M(258600),
				DO.M(218920),
				DO.M(258653),
				DO.M(297),
				DO.M(2461)
			},
			{
				DO.M(164228),
				DO.M(180472),
				DO.M(218920),
				DO.M(218436),
				DO.M(297),
				DO.M(2461)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(218920),
				DO.M(258668),
				DO.M(16794),
				DO.M(2461)
			}
		};

		/// <summary>
		/// Passes row to M unchanged together with infoList22. That table has rows 0 to 3, but
		/// nothing here reads or limits row; what it selects is decided by the handler.
		/// </summary>
		public static void UP(int row)
		{
			MK.M(MK.infoList22, row);
		}

		/// <summary>
		/// EP's table when row is 1. Its data rows put DO.M(5562) in column 5, a value that no
		/// other table here uses.
		/// </summary>
		private static string[,] infoList23 = new string[,]
		{
			{
				DO.M(258683),
				DO.M(258752),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(258869),
				DO.M(258948),
				DO.M(218920),
				DO.M(259071),
				DO.M(16794),
				DO.M(5562)
			},
			{
				DO.M(259082),
				DO.M(259163),
				DO.M(218920),
				DO.M(259295),
				DO.M(297),
				DO.M(5562)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(218920),
				DO.M(259306),
				DO.M(16794),
				DO.M(5562)
			}
		};

		/// <summary>
		/// EP's table for every row other than 1. Its one data row reuses columns 0 and 1 of
		/// infoList23's row 2 and the column 3 value of infoList23's last row. Its column 5 is
		/// DO.M(2461), while the closing row switches back to DO.M(237885).
		/// </summary>
		private static string[,] infoList24 = new string[,]
		{
			{
				DO.M(258683),
				DO.M(258752),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(259082),
				DO.M(259163),
				DO.M(218920),
				DO.M(259306),
				DO.M(297),
				DO.M(2461)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Unlike UP, EP does not forward row; it only uses it to pick a table and raises U. For
		/// example, EP(1) sends infoList23, while EP(0), EP(2) and EP(-1) all send infoList24.
		/// </summary>
		public static void EP(int row)
		{
			if (row == 1)
			{
				MK.U(MK.infoList23);
				return;
			}
			MK.U(MK.infoList24);
		}

		/// <summary>
		/// The header's column 0 and row 1's column 0 both wrap HRM.A before DO.M(259328), and
		/// column 1 of those rows appends HRM.A. All of these read HRM.A once, at type
		/// initialization.
		/// </summary>
		private static string[,] infoList25 = new string[,]
		{
			{
				DO.M(259311) + HRM.A + DO.M(259328),
				DO.M(259391) + HRM.A,
				"",
				"",
				DO.M(33271),
				""
			},
			{
				HRM.A + DO.M(259328),
				DO.M(259492) + HRM.A,
				DO.M(259579),
				DO.M(140719),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(259592),
				DO.M(259673),
				DO.M(259579),
				DO.M(163052),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(259579),
				DO.M(143647),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList25.
		/// </summary>
		public static void YP()
		{
			MK.U(MK.infoList25);
		}

		/// <summary>
		/// Row 2 reuses the DO.M(248344) and DO.M(248451) texts from row 2 of infoList10, here with
		/// column 2 DO.M(260250).
		/// </summary>
		private static string[,] infoList26 = new string[,]
		{
			{
				DO.M(259782),
				DO.M(259909),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(260034),
				DO.M(260135),
				DO.M(260250),
				DO.M(260259),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(248344),
				DO.M(248451),
				DO.M(260250),
				DO.M(260268),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(260250),
				DO.M(260277),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList26.
		/// </summary>
		public static void MP()
		{
			MK.U(MK.infoList26);
		}

		/// <summary>
		/// Column 2 is DO.M(260645) throughout, and row 2 uses the recurring DO.M(4518)/DO.M(4295)
		/// pair.
		/// </summary>
		private static string[,] infoList27 = new string[,]
		{
			{
				DO.M(260282),
				DO.M(260339),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(260402),
				DO.M(260489),
				DO.M(260645),
				DO.M(260660),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(4518),
				DO.M(4295),
				DO.M(260645),
				DO.M(260675),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(260645),
				DO.M(260690),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList27.
		/// </summary>
		public static void PP()
		{
			MK.U(MK.infoList27);
		}

		/// <summary>
		/// Shares its header and its closing row, column 3 DO.M(261497), with infoList29; only the
		/// two middle rows differ between them.
		/// </summary>
		private static string[,] infoList28 = new string[,]
		{
			{
				DO.M(260701),
				DO.M(260845),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(260989),
				DO.M(261102),
				DO.M(260250),
				DO.M(261236),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(261245),
				DO.M(261354),
				DO.M(260250),
				DO.M(261488),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(260250),
				DO.M(261497),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList28.
		/// </summary>
		public static void AP()
		{
			MK.U(MK.infoList28);
		}

		/// <summary>
		/// Counterpart of infoList28, with the same header and the same closing row, sent by XP
		/// instead of AP.
		/// </summary>
		private static string[,] infoList29 = new string[,]
		{
			{
				DO.M(260701),
				DO.M(260845),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(261502),
				DO.M(261557),
				DO.M(260250),
				DO.M(261622),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(261631),
				DO.M(261779),
				DO.M(260250),
				DO.M(261987),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(260250),
				DO.M(261497),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList29.
		/// </summary>
		public static void XP()
		{
			MK.U(MK.infoList29);
		}

		/// <summary>
		/// Column 2 varies: DO.M(243031) in most rows, DO.M(263055) in row 3 and DO.M(219739) in
		/// row 4.
		/// </summary>
		private static string[,] infoList30 = new string[,]
		{
			{
				DO.M(261996),
				DO.M(262051),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(262134),
				DO.M(262177),
				DO.M(243031),
				DO.M(262244),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(262263),
				DO.M(262372),
				DO.M(243031),
				DO.M(262540),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(262559),
				DO.M(262757),
				DO.M(263055),
				DO.M(263066),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(263077),
				DO.M(263192),
				DO.M(219739),
				DO.M(263326),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(243031),
				DO.M(263333),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList30.
		/// </summary>
		public static void KP()
		{
			MK.U(MK.infoList30);
		}

		/// <summary>
		/// Two of its three data rows put DO.M(184767) in column 4. The table ends with an
		/// empty-text row.
		/// </summary>
		private static string[,] infoList31 = new string[,]
		{
			{
				DO.M(263348),
				DO.M(263423),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(263522),
				DO.M(263704),
				DO.M(260250),
				DO.M(263918),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(263925),
				DO.M(264016),
				DO.M(260250),
				DO.M(264121),
				DO.M(184767),
				DO.M(237885)
			},
			{
				DO.M(264136),
				DO.M(264241),
				DO.M(260250),
				DO.M(264362),
				DO.M(184767),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList31.
		/// </summary>
		public static void VP()
		{
			MK.U(MK.infoList31);
		}

		/// <summary>
		/// Column 2 is DO.M(218911) in each data row. Row 1's column 3, DO.M(178649), also appears
		/// in infoList50, infoList51, infoList53 and infoList62.
		/// </summary>
		private static string[,] infoList32 = new string[,]
		{
			{
				DO.M(264377),
				DO.M(264470),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(264545),
				DO.M(264582),
				DO.M(218911),
				DO.M(178649),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(264625),
				DO.M(264779),
				DO.M(218911),
				DO.M(264913),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(218911),
				DO.M(264930),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList32.
		/// </summary>
		public static void JP()
		{
			MK.U(MK.infoList32);
		}

		/// <summary>
		/// Reached through OP at index 33. The key for that index, DO.M(237575), is the same value
		/// as this table's last-row column 3. infoList35, infoList42 and infoList43 pair with their
		/// OP keys in the same way.
		/// </summary>
		private static string[,] infoList33 = new string[,]
		{
			{
				DO.M(264947),
				DO.M(265016),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(265097),
				DO.M(265174),
				DO.M(219366),
				DO.M(265259),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(265274),
				DO.M(265355),
				DO.M(219366),
				DO.M(265450),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(219366),
				DO.M(237575),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Same shape as infoList33, with column 2 DO.M(219366), but it has its own raising method
		/// rather than an OP key.
		/// </summary>
		private static string[,] infoList34 = new string[,]
		{
			{
				DO.M(265465),
				DO.M(265520),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(265573),
				DO.M(265753),
				DO.M(219366),
				DO.M(265933),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(265948),
				DO.M(266031),
				DO.M(219366),
				DO.M(266124),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(219366),
				DO.M(266139),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList34.
		/// </summary>
		public static void IP()
		{
			MK.U(MK.infoList34);
		}

		/// <summary>
		/// Reached through OP at index 26, whose key DO.M(237468) also sits in column 3 of this
		/// table's closing row.
		/// </summary>
		private static string[,] infoList35 = new string[,]
		{
			{
				DO.M(266150),
				DO.M(266249),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(266348),
				DO.M(266548),
				DO.M(219366),
				DO.M(266756),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(266771),
				DO.M(266810),
				DO.M(219366),
				DO.M(266851),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(219366),
				DO.M(237468),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// NP's table when JRM.IY.WY is false. Its row 1 uses column 2 DO.M(24695), while the later
		/// rows use DO.M(230754).
		/// </summary>
		private static string[,] infoList36 = new string[,]
		{
			{
				DO.M(266866),
				DO.M(266909),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(266980),
				DO.M(267007),
				DO.M(24695),
				DO.M(149079),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(267058),
				DO.M(267113),
				DO.M(230754),
				DO.M(218735),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(230754),
				DO.M(267196),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// NP's table when JRM.IY.WY is true. It keeps infoList36's first three rows, adds two
		/// DO.M(297) rows, and closes with empty text instead of the DO.M(142499) row.
		/// </summary>
		private static string[,] infoList37 = new string[,]
		{
			{
				DO.M(266866),
				DO.M(266909),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(266980),
				DO.M(267007),
				DO.M(24695),
				DO.M(149079),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(267058),
				DO.M(267113),
				DO.M(230754),
				DO.M(218735),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(267215),
				DO.M(267334),
				DO.M(230754),
				DO.M(267498),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(267517),
				DO.M(267626),
				DO.M(230754),
				DO.M(267794),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Sends exactly one table; the early return after the WY branch stops infoList36 from also
		/// being sent.
		/// </summary>
		public static void NP()
		{
			if (JRM.IY.WY)
			{
				MK.U(MK.infoList37);
				return;
			}
			MK.U(MK.infoList36);
		}

		/// <summary>
		/// Reached through OP at index 25. Column 2 is DO.M(248298) in each data row, the same
		/// value used in row 1 of infoList10.
		/// </summary>
		private static string[,] infoList38 = new string[,]
		{
			{
				DO.M(267813),
				DO.M(267945),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(268109),
				DO.M(268216),
				DO.M(248298),
				DO.M(268327),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(268346),
				DO.M(268455),
				DO.M(248298),
				DO.M(268564),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(268583),
				DO.M(268735),
				DO.M(248298),
				DO.M(268895),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Rows 1 and 2 embed HRM.A and HRM.M + 1. The parentheses make the addition happen before
		/// the string join: for a numeric HRM.M of 4 the text gets 5, while without them it would
		/// get 4 followed by 1. Both values are fixed at type initialization.
		/// </summary>
		private static string[,] infoList39 = new string[,]
		{
			{
				DO.M(268914),
				DO.M(268977),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(269062) + HRM.A + DO.M(269183) + (HRM.M + 1) + DO.M(269218),
				DO.M(269309) + HRM.A + DO.M(269436) + (HRM.M + 1) + DO.M(269467),
				DO.M(269562),
				DO.M(269589),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(269604) + HRM.A + DO.M(269183) + (HRM.M + 1) + DO.M(269218),
				DO.M(269744) + HRM.A + DO.M(269436) + (HRM.M + 1) + DO.M(269467),
				DO.M(269562),
				DO.M(219549),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				"",
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList39 as it was built; later changes to HRM.A or HRM.M are not
		/// reflected.
		/// </summary>
		public static void WP()
		{
			MK.U(MK.infoList39);
		}

		/// <summary>
		/// Rows 1 and 2 build their columns 0 and 1 around HRM.A. Column 3 of rows 2 and 3 reuses
		/// DO.M(244466) and DO.M(121093), also seen in infoList06.
		/// </summary>
		private static string[,] infoList40 = new string[,]
		{
			{
				DO.M(269898),
				DO.M(269975),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(270078) + HRM.A,
				DO.M(270157) + HRM.A,
				DO.M(37444),
				DO.M(270258),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(270269) + HRM.A + DO.M(270358),
				DO.M(270427) + HRM.A + DO.M(270534),
				DO.M(37444),
				DO.M(244466),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(37444),
				DO.M(121093),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises U with infoList40.
		/// </summary>
		public static void QP()
		{
			MK.U(MK.infoList40);
		}

		/// <summary>
		/// LP overwrites row 1, column 4 before every send, so the DO.M(297) written here only
		/// holds until LP first runs. The last row keeps columns 2 and 3 while leaving columns 0
		/// and 1 empty, which no other closing row does.
		/// </summary>
		private static string[,] infoList41 = new string[,]
		{
			{
				DO.M(270617),
				DO.M(270692),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(270757),
				DO.M(270808),
				DO.M(219200),
				DO.M(270899),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(270914),
				DO.M(271060),
				DO.M(219200),
				DO.M(271196),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(271211),
				DO.M(271341),
				DO.M(219200),
				DO.M(271454),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				DO.M(219200),
				DO.M(218066),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Sends nothing and returns when ZY(DO.M(219200), DO.M(219218)) is false. DO.M(219200) is
		/// also the column 2 value of every data row in infoList41.
		/// </summary>
		public static void LP()
		{
			if (!JRM.IY.ZY(DO.M(219200), DO.M(219218)))
			{
				return;
			}
			// flag is true when the same ZY check fails for the second argument DO.M(10).
			bool flag = !JRM.IY.ZY(DO.M(219200), DO.M(10));
			// The written value stays in the shared static table after the call, so every LP call
			// sets it again rather than relying on what an earlier call left. For example, TY
			// false with the second ZY true writes DO.M(297); TY true or the second ZY false
			// writes DO.M(16794).
			if (JRM.IY.TY || flag)
			{
				MK.infoList41[1, 4] = DO.M(16794);
			}
			else
			{
				MK.infoList41[1, 4] = DO.M(297);
			}
			// Sent only after the cell is set, so handlers always see the value chosen in this
			// call.
			MK.U(MK.infoList41);
		}

		/// <summary>
		/// Reached through OP at index 24. That key, DO.M(237442), is also this table's last-row
		/// column 3. DO.M(17849) in column 2 is the first argument RP passes to ZY.
		/// </summary>
		private static string[,] infoList42 = new string[,]
		{
			{
				DO.M(271469),
				DO.M(271540),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(271623),
				DO.M(271656),
				DO.M(17849),
				DO.M(271691),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(271706),
				DO.M(271765),
				DO.M(17849),
				DO.M(271844),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17849),
				DO.M(237442),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Sent only by RP. Row 1 repeats the header's columns 0 and 1. Its column 3, DO.M(237639),
		/// is the key OP maps to index 37, the index that routes to RP.
		/// </summary>
		private static string[,] infoList43 = new string[,]
		{
			{
				DO.M(271859),
				DO.M(271958),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(271859),
				DO.M(271958),
				DO.M(17849),
				DO.M(237639),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(272116),
				DO.M(272243),
				DO.M(17849),
				DO.M(272403),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Raises infoList43 only when ZY(DO.M(17849), DO.M(236983)) is true; DO.M(17849) is the
		/// column 2 value in infoList42 and infoList43. RP returns true either way, so OP reports
		/// success for index 37 even when nothing is sent.
		/// </summary>
		public static bool RP()
		{
			if (JRM.IY.ZY(DO.M(17849), DO.M(236983)))
			{
				MK.U(MK.infoList43);
			}
			return true;
		}

		/// <summary>
		/// Reached through OP at index 0. Row 3 uses column 2 DO.M(273059), while the other data
		/// rows use DO.M(17).
		/// </summary>
		private static string[,] infoList44 = new string[,]
		{
			{
				DO.M(143042),
				DO.M(272418),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(272451),
				DO.M(272478),
				DO.M(17),
				DO.M(272525),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(272544),
				DO.M(272680),
				DO.M(17),
				DO.M(272854),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(272873),
				DO.M(272968),
				DO.M(273059),
				DO.M(273080),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 28. Row 1 shares columns 0 to 2 with row 1 of infoList44 and
		/// infoList49.
		/// </summary>
		private static string[,] infoList45 = new string[,]
		{
			{
				DO.M(273099),
				DO.M(273174),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(272451),
				DO.M(272478),
				DO.M(17),
				DO.M(273257),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(273276),
				DO.M(273319),
				DO.M(17),
				DO.M(273368),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 29. Its two data rows use different column 2 values,
		/// DO.M(17) and DO.M(273059).
		/// </summary>
		private static string[,] infoList46 = new string[,]
		{
			{
				DO.M(273387),
				DO.M(273430),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(273467),
				DO.M(273512),
				DO.M(17),
				DO.M(273583),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(273598),
				DO.M(273717),
				DO.M(273059),
				DO.M(273861),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 1. Row 5 repeats the header's columns 0 and 1, and row 6 is
		/// the only row marked DO.M(16809) in column 4.
		/// </summary>
		private static string[,] infoList47 = new string[,]
		{
			{
				DO.M(273874),
				DO.M(273921),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(273964),
				DO.M(274033),
				DO.M(17),
				DO.M(274118),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(274137),
				DO.M(274248),
				DO.M(17),
				DO.M(274359),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(274378),
				DO.M(274485),
				DO.M(17),
				DO.M(274647),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(274666),
				DO.M(274705),
				DO.M(17),
				DO.M(274780),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(273874),
				DO.M(273921),
				DO.M(17),
				DO.M(274799),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(274818),
				DO.M(274891),
				DO.M(17),
				DO.M(274956),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(154095),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 7. The OP switch order does not follow the table numbering,
		/// so this table comes between index 6 (infoList53) and index 8 (infoList54).
		/// </summary>
		private static string[,] infoList48 = new string[,]
		{
			{
				DO.M(274973),
				DO.M(275050),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(275123),
				DO.M(275164),
				DO.M(17),
				DO.M(275223),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(275242),
				DO.M(275287),
				DO.M(17),
				DO.M(275334),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(275353),
				DO.M(275400),
				DO.M(17),
				DO.M(275447),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(275466),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 2. Row 3's column 0, DO.M(182448), is paired with its own
		/// column 1 value, DO.M(275791).
		/// </summary>
		private static string[,] infoList49 = new string[,]
		{
			{
				DO.M(275481),
				DO.M(275554),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(272451),
				DO.M(272478),
				DO.M(17),
				DO.M(275635),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(275654),
				DO.M(275709),
				DO.M(17),
				DO.M(275772),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(182448),
				DO.M(275791),
				DO.M(17),
				DO.M(275848),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(155783),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 3. Like infoList51, infoList53 and infoList62, its first
		/// three data rows use column 3 values DO.M(121093), DO.M(178649) and DO.M(177893) in that
		/// order. The closing row alone switches column 2 to DO.M(17).
		/// </summary>
		private static string[,] infoList50 = new string[,]
		{
			{
				DO.M(275867),
				DO.M(275984),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(276142),
				DO.M(276223),
				DO.M(276330),
				DO.M(121093),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(276345),
				DO.M(276477),
				DO.M(276330),
				DO.M(178649),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(276544),
				DO.M(276665),
				DO.M(276330),
				DO.M(177893),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(276774),
				DO.M(276881),
				DO.M(276330),
				DO.M(277000),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(277011),
				DO.M(277299),
				DO.M(276330),
				DO.M(178165),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(277627),
				DO.M(277674),
				DO.M(276330),
				DO.M(157842),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(277751),
				DO.M(277786),
				DO.M(276330),
				DO.M(277821),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(277832),
				DO.M(277895),
				DO.M(276330),
				DO.M(277952),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(277969),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 4. With 21 rows it is the largest table here. Column 2 is
		/// DO.M(278194) in every data row, and the closing row has empty text.
		/// </summary>
		private static string[,] infoList51 = new string[,]
		{
			{
				DO.M(277984),
				DO.M(278041),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(278108),
				DO.M(278161),
				DO.M(278194),
				DO.M(121093),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(278209),
				DO.M(278347),
				DO.M(278194),
				DO.M(178649),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(278535),
				DO.M(278610),
				DO.M(278194),
				DO.M(177893),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(278683),
				DO.M(278825),
				DO.M(278194),
				DO.M(269589),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(279015),
				DO.M(279114),
				DO.M(278194),
				DO.M(219549),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(279225),
				DO.M(279346),
				DO.M(278194),
				DO.M(246536),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(196223),
				DO.M(279473),
				DO.M(278194),
				DO.M(277000),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(279592),
				DO.M(279711),
				DO.M(278194),
				DO.M(277821),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(279871),
				DO.M(279946),
				DO.M(278194),
				DO.M(178165),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(280019),
				DO.M(280128),
				DO.M(278194),
				DO.M(157842),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(280231),
				DO.M(280324),
				DO.M(278194),
				DO.M(280411),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(280422),
				DO.M(280525),
				DO.M(278194),
				DO.M(171784),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(280642),
				DO.M(280729),
				DO.M(278194),
				DO.M(140719),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(280840),
				DO.M(280903),
				DO.M(278194),
				DO.M(169069),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(190295),
				DO.M(281000),
				DO.M(278194),
				DO.M(150284),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(281115),
				DO.M(281212),
				DO.M(278194),
				DO.M(169465),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(281307),
				DO.M(281410),
				DO.M(278194),
				DO.M(19290),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(281566),
				DO.M(281700),
				DO.M(278194),
				DO.M(141235),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(281872),
				DO.M(281947),
				DO.M(278194),
				DO.M(282018),
				DO.M(16809),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 5; row 2 is another use of the DO.M(4518)/DO.M(4295) pair.
		/// </summary>
		private static string[,] infoList52 = new string[,]
		{
			{
				DO.M(282029),
				DO.M(282138),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(282263),
				DO.M(282316),
				DO.M(17),
				DO.M(282379),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(4518),
				DO.M(4295),
				DO.M(17),
				DO.M(282398),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(282417),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 6. Fourteen rows, and its closing row's column 3,
		/// DO.M(254023), is the same as that of infoList16.
		/// </summary>
		private static string[,] infoList53 = new string[,]
		{
			{
				DO.M(282432),
				DO.M(282531),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(282661),
				DO.M(282766),
				DO.M(282902),
				DO.M(121093),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(282917),
				DO.M(283059),
				DO.M(282902),
				DO.M(178649),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(283227),
				DO.M(283340),
				DO.M(282902),
				DO.M(177893),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(283470),
				DO.M(283652),
				DO.M(282902),
				DO.M(277000),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(283856),
				DO.M(283994),
				DO.M(282902),
				DO.M(277821),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(284134),
				DO.M(284255),
				DO.M(282902),
				DO.M(178165),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(284380),
				DO.M(284540),
				DO.M(282902),
				DO.M(157842),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(284732),
				DO.M(284825),
				DO.M(282902),
				DO.M(280411),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(284936),
				DO.M(284985),
				DO.M(282902),
				DO.M(171784),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(285048),
				DO.M(285202),
				DO.M(282902),
				DO.M(150284),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(285358),
				DO.M(285437),
				DO.M(282902),
				DO.M(169465),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(285548),
				DO.M(285613),
				DO.M(282902),
				DO.M(285674),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(254023),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 8. Row 1 repeats the header's columns 0 and 1, and the
		/// closing row reuses DO.M(155783), which also closes infoList49.
		/// </summary>
		private static string[,] infoList54 = new string[,]
		{
			{
				DO.M(285691),
				DO.M(285730),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(285691),
				DO.M(285730),
				DO.M(285775),
				DO.M(285784),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(285797),
				DO.M(285838),
				DO.M(285775),
				DO.M(285893),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(155783),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 9. Column 2 is DO.M(285775) throughout, including the
		/// closing row.
		/// </summary>
		private static string[,] infoList55 = new string[,]
		{
			{
				DO.M(285910),
				DO.M(285957),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(286010),
				DO.M(286061),
				DO.M(285775),
				DO.M(286126),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(286143),
				DO.M(286216),
				DO.M(285775),
				DO.M(286291),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(285775),
				DO.M(286308),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 13. Column 2 DO.M(286851) is shared with infoList58 and
		/// infoList59.
		/// </summary>
		private static string[,] infoList56 = new string[,]
		{
			{
				DO.M(286321),
				DO.M(286485),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(286709),
				DO.M(286768),
				DO.M(286851),
				DO.M(286860),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(4518),
				DO.M(4295),
				DO.M(286851),
				DO.M(286877),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(286851),
				DO.M(144327),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 15. Row 1 marks column 4 with DO.M(184767), and the table
		/// ends with empty text.
		/// </summary>
		private static string[,] infoList57 = new string[,]
		{
			{
				DO.M(286894),
				DO.M(287028),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(287170),
				DO.M(287253),
				DO.M(285775),
				DO.M(287338),
				DO.M(184767),
				DO.M(237885)
			},
			{
				DO.M(287349),
				DO.M(287575),
				DO.M(285775),
				DO.M(173152),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 17. Its row 5 shares columns 0 and 1 with row 5 of
		/// infoList59 but has a different column 3.
		/// </summary>
		private static string[,] infoList58 = new string[,]
		{
			{
				DO.M(287817),
				DO.M(287852),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(287895),
				DO.M(287962),
				DO.M(286851),
				DO.M(288037),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(288054),
				DO.M(288117),
				DO.M(286851),
				DO.M(174203),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(288190),
				DO.M(288261),
				DO.M(286851),
				DO.M(288340),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(288357),
				DO.M(288424),
				DO.M(286851),
				DO.M(264913),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(288501),
				DO.M(288592),
				DO.M(286851),
				DO.M(288717),
				DO.M(16809),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 18. It has the same layout as infoList58: two DO.M(16794)
		/// rows, two DO.M(297) rows, a DO.M(16809) row, then empty text.
		/// </summary>
		private static string[,] infoList59 = new string[,]
		{
			{
				DO.M(288726),
				DO.M(288757),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(288800),
				DO.M(288863),
				DO.M(286851),
				DO.M(258550),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(288936),
				DO.M(288995),
				DO.M(286851),
				DO.M(163052),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(289066),
				DO.M(289133),
				DO.M(286851),
				DO.M(289210),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(289227),
				DO.M(289290),
				DO.M(286851),
				DO.M(289365),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(288501),
				DO.M(288592),
				DO.M(286851),
				DO.M(289382),
				DO.M(16809),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 11. Its header matches infoList64's header, but the rows
		/// below it differ.
		/// </summary>
		private static string[,] infoList60 = new string[,]
		{
			{
				DO.M(289391),
				DO.M(289450),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(289515),
				DO.M(289634),
				DO.M(17),
				DO.M(289770),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(289789),
				DO.M(289919),
				DO.M(17),
				DO.M(290071),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(290090),
				DO.M(290173),
				DO.M(17),
				DO.M(290292),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(290311),
				DO.M(290406),
				DO.M(17),
				DO.M(290509),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(290520),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 31. Rows 3 to 7 share columns 0 and 1 with rows 2 to 6 of
		/// infoList63, but here column 2 is DO.M(291205) rather than DO.M(17).
		/// </summary>
		private static string[,] infoList61 = new string[,]
		{
			{
				DO.M(290535),
				DO.M(290606),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(290717),
				DO.M(290766),
				DO.M(17),
				DO.M(290817),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(290832),
				DO.M(290915),
				DO.M(17),
				DO.M(291040),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(291059),
				DO.M(291128),
				DO.M(291205),
				DO.M(291220),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(291227),
				DO.M(291298),
				DO.M(291205),
				DO.M(291375),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(291382),
				DO.M(291451),
				DO.M(291205),
				DO.M(291530),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(291537),
				DO.M(291608),
				DO.M(291205),
				DO.M(291687),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(291694),
				DO.M(291763),
				DO.M(291205),
				DO.M(291842),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(291849),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 12. Eleven rows, following the same opening column 3
		/// sequence as infoList50.
		/// </summary>
		private static string[,] infoList62 = new string[,]
		{
			{
				DO.M(291866),
				DO.M(291915),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(291968),
				DO.M(292112),
				DO.M(292288),
				DO.M(121093),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(292303),
				DO.M(292445),
				DO.M(292288),
				DO.M(178649),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(292645),
				DO.M(292781),
				DO.M(292288),
				DO.M(177893),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(292929),
				DO.M(292970),
				DO.M(292288),
				DO.M(277000),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(293049),
				DO.M(293096),
				DO.M(292288),
				DO.M(277821),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(293161),
				DO.M(293399),
				DO.M(292288),
				DO.M(178165),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(293659),
				DO.M(293809),
				DO.M(292288),
				DO.M(157842),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(293947),
				DO.M(294052),
				DO.M(292288),
				DO.M(171784),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(294159),
				DO.M(294282),
				DO.M(292288),
				DO.M(294412),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(294423),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 21. Its last two data rows both use column 3 DO.M(294822).
		/// </summary>
		private static string[,] infoList63 = new string[,]
		{
			{
				DO.M(294438),
				DO.M(294509),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(294590),
				DO.M(294673),
				DO.M(17),
				DO.M(294774),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(291059),
				DO.M(291128),
				DO.M(17),
				DO.M(294789),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(291227),
				DO.M(291298),
				DO.M(17),
				DO.M(294800),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(291382),
				DO.M(291451),
				DO.M(17),
				DO.M(294811),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(291537),
				DO.M(291608),
				DO.M(17),
				DO.M(294822),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(291694),
				DO.M(291763),
				DO.M(17),
				DO.M(294822),
				DO.M(16809),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 10; it reuses infoList60's header.
		/// </summary>
		private static string[,] infoList64 = new string[,]
		{
			{
				DO.M(289391),
				DO.M(289450),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(294833),
				DO.M(294894),
				DO.M(17),
				DO.M(294967),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(294986),
				DO.M(295126),
				DO.M(17),
				DO.M(295260),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(295279),
				DO.M(295411),
				DO.M(17),
				DO.M(295518),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(295537),
				DO.M(295612),
				DO.M(17),
				DO.M(295701),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(295720),
				DO.M(295791),
				DO.M(17),
				DO.M(295870),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(295889),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 20. Row 1's column 2 is DO.M(244439), the value used
		/// throughout infoList06 and infoList07.
		/// </summary>
		private static string[,] infoList65 = new string[,]
		{
			{
				DO.M(295904),
				DO.M(295987),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(296102),
				DO.M(296177),
				DO.M(244439),
				DO.M(296264),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(296279),
				DO.M(296360),
				DO.M(17),
				DO.M(296453),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 14. Only row 7 uses column 2 DO.M(273059) and column 4
		/// DO.M(16809).
		/// </summary>
		private static string[,] infoList66 = new string[,]
		{
			{
				DO.M(296472),
				DO.M(296499),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(296530),
				DO.M(296668),
				DO.M(17),
				DO.M(296812),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(296831),
				DO.M(296963),
				DO.M(17),
				DO.M(297101),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(297120),
				DO.M(297298),
				DO.M(17),
				DO.M(297474),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(297493),
				DO.M(297570),
				DO.M(17),
				DO.M(297671),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(297690),
				DO.M(297826),
				DO.M(17),
				DO.M(297925),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(297944),
				DO.M(297983),
				DO.M(17),
				DO.M(298028),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(298047),
				DO.M(298124),
				DO.M(273059),
				DO.M(298189),
				DO.M(16809),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(17),
				DO.M(298200),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 16. Row 2 appends HRM.A, read once at type initialization,
		/// and uses its own column 2 value, DO.M(299062).
		/// </summary>
		private static string[,] infoList67 = new string[,]
		{
			{
				DO.M(298215),
				DO.M(298290),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(298383),
				DO.M(298551),
				DO.M(285775),
				DO.M(298753),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(298764) + HRM.A,
				DO.M(298906) + HRM.A,
				DO.M(299062),
				DO.M(299071),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(299084),
				DO.M(299342),
				DO.M(285775),
				DO.M(299562),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(299573),
				DO.M(299692),
				DO.M(285775),
				DO.M(299817),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(299828),
				DO.M(299897),
				DO.M(285775),
				DO.M(299978),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 27. Its closing row leaves columns 0 to 2 empty but fills
		/// column 3 with DO.M(301087).
		/// </summary>
		private static string[,] infoList68 = new string[,]
		{
			{
				DO.M(299989),
				DO.M(300090),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(300193),
				DO.M(300327),
				DO.M(17),
				DO.M(300463),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(300482),
				DO.M(300575),
				DO.M(273059),
				DO.M(300709),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(300728),
				DO.M(300880),
				DO.M(17),
				DO.M(301068),
				DO.M(297),
				DO.M(237885)
			},
			{
				"",
				"",
				"",
				DO.M(301087),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Sent through M by DP; every data row has DO.M(2461) in column 5.
		/// </summary>
		private static string[,] infoList69 = new string[,]
		{
			{
				DO.M(301102),
				DO.M(301151),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(301206),
				DO.M(301275),
				DO.M(28529),
				DO.M(301360),
				DO.M(16794),
				DO.M(2461)
			},
			{
				DO.M(301373),
				DO.M(301402),
				DO.M(28529),
				DO.M(301433),
				DO.M(297),
				DO.M(2461)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(28529),
				DO.M(301442),
				DO.M(16794),
				DO.M(2461)
			}
		};

		/// <summary>
		/// Passes row to M unchanged with infoList69 and does no range check.
		/// </summary>
		public static void DP(int row)
		{
			MK.M(MK.infoList69, row);
		}

		/// <summary>
		/// Sent through M by GP. Row 1's columns 0 and 1 are the same as in infoList69, but column
		/// 3 differs.
		/// </summary>
		private static string[,] infoList70 = new string[,]
		{
			{
				DO.M(301455),
				DO.M(301538),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(301206),
				DO.M(301275),
				DO.M(28529),
				DO.M(301631),
				DO.M(16794),
				DO.M(2461)
			},
			{
				DO.M(301644),
				DO.M(301689),
				DO.M(28529),
				DO.M(301738),
				DO.M(297),
				DO.M(2461)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(28529),
				DO.M(301747),
				DO.M(16794),
				DO.M(2461)
			}
		};

		/// <summary>
		/// Passes row to M unchanged with infoList70 and does no range check.
		/// </summary>
		public static void GP(int row)
		{
			MK.M(MK.infoList70, row);
		}

		/// <summary>
		/// Reached through OP at index 35. Column 2 is DO.M(1) in every data row.
		/// </summary>
		private static string[,] infoList71 = new string[,]
		{
			{
				DO.M(301760),
				DO.M(301789),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(301834),
				DO.M(301905),
				DO.M(1),
				DO.M(301994),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(302011),
				DO.M(302130),
				DO.M(1),
				DO.M(302231),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(1),
				DO.M(140719),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 36; it has the same column 2 pattern as infoList71.
		/// </summary>
		private static string[,] infoList72 = new string[,]
		{
			{
				DO.M(302248),
				DO.M(302277),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(302322),
				DO.M(302401),
				DO.M(1),
				DO.M(231545),
				DO.M(16794),
				DO.M(237885)
			},
			{
				DO.M(302506),
				DO.M(302722),
				DO.M(1),
				DO.M(231528),
				DO.M(297),
				DO.M(237885)
			},
			{
				DO.M(142499),
				DO.M(142499),
				DO.M(1),
				DO.M(176202),
				DO.M(16794),
				DO.M(237885)
			}
		};

		/// <summary>
		/// Reached through OP at index 34. It is sent through U, even though its rows carry the
		/// DO.M(2461) column 5 value that the M tables use.
		/// </summary>
		private static string[,] infoList73 = new string[,]
		{
			{
				DO.M(302946),
				DO.M(303015),
				"",
				"",
				DO.M(33271),
				""
			},
			{
				DO.M(303094),
				DO.M(303187),
				DO.M(303290),
				DO.M(303305),
				DO.M(297),
				DO.M(2461)
			},
			{
				DO.M(303316),
				DO.M(303462),
				DO.M(303290),
				DO.M(303602),
				DO.M(297),
				DO.M(2461)
			},
			{
				"",
				"",
				"",
				"",
				DO.M(16794),
				DO.M(2461)
			}
		};

		/// <summary>
		/// Maps each OP key string to a case number from 0 to 37. It stays null until the first OP
		/// call with a non-null key, and is then kept for the rest of the process.
		/// </summary>
		private static Dictionary<string, int> infoListKeys;

		/// <summary>
		/// Returns true when key maps to a table, after raising U if a handler is attached, or when
		/// it maps to index 37, which returns RP's result (always true). A null or unknown key
		/// returns false with nothing sent. For example, the key mapped to 0 sends infoList44 and
		/// returns true.
		/// </summary>
		public static bool OP(string key)
		{
			string[,] infoList = null;
			// A null key skips the lookup entirely, because Dictionary.TryGetValue throws
			// ArgumentNullException for a null key.
			if (key != null)
			{
				// Built only once. If initialization throws, the field stays null and the next
				// call tries to build it again.
				if (MK.infoListKeys == null)
				{
					// The capacity of 38 matches the 38 entries. The collection initializer calls
					// Add, which throws ArgumentException if two DO.M keys turn out to be equal
					// strings; the field is assigned only after all entries succeed.
					MK.infoListKeys = new Dictionary<string, int>(38)
					{
						{
							DO.M(236994),
							0
						},
						{
							DO.M(237015),
							1
						},
						{
							DO.M(237036),
							2
						},
						{
							DO.M(237057),
							3
						},
						{
							DO.M(237078),
							4
						},
						{
							DO.M(237099),
							5
						},
						{
							DO.M(237120),
							6
						},
						{
							DO.M(237141),
							7
						},
						{
							DO.M(237162),
							8
						},
						{
							DO.M(237181),
							9
						},
						{
							DO.M(237200),
							10
						},
						{
							DO.M(237221),
							11
						},
						{
							DO.M(237242),
							12
						},
						{
							DO.M(237263),
							13
						},
						{
							DO.M(237282),
							14
						},
						{
							DO.M(237303),
							15
						},
						{
							DO.M(237322),
							16
						},
						{
							DO.M(237333),
							17
						},
						{
							DO.M(237344),
							18
						},
						{
							DO.M(237355),
							19
						},
						{
							DO.M(237374),
							20
						},
						{
							DO.M(237395),
							21
						},
						{
							DO.M(237416),
							22
						},
						{
							DO.M(237429),
							23
						},
						{
							DO.M(237442),
							24
						},
						{
							DO.M(237453),
							25
						},
						{
							DO.M(237468),
							26
						},
						{
							DO.M(237479),
							27
						},
						{
							DO.M(237500),
							28
						},
						{
							DO.M(237513),
							29
						},
						{
							DO.M(237532),
							30
						},
						{
							DO.M(237545),
							31
						},
						{
							DO.M(237566),
							32
						},
						{
							DO.M(237575),
							33
						},
						{
							DO.M(237586),
							34
						},
						{
							DO.M(237601),
							35
						},
						{
							DO.M(237620),
							36
						},
						{
							DO.M(237639),
							37
						}
					};
				}
				int index;
				// A key not present in the dictionary leaves infoList null, so OP returns false.
				if (MK.infoListKeys.TryGetValue(key, out index))
				{
					// The case numbers do not follow table order; for example, 7 selects
					// infoList48, and 19 selects infoList19, which HM also sends.
					switch (index)
					{
					case 0:
						infoList = MK.infoList44;
						break;
					case 1:
						infoList = MK.infoList47;
						break;
					case 2:
						infoList = MK.infoList49;
						break;
					case 3:
						infoList = MK.infoList50;
						break;
					case 4:
						infoList = MK.infoList51;
						break;
					case 5:
						infoList = MK.infoList52;
						break;
					case 6:
						infoList = MK.infoList53;
						break;
					case 7:
						infoList = MK.infoList48;
						break;
					case 8:
						infoList = MK.infoList54;
						break;
					case 9:
						infoList = MK.infoList55;
						break;
					case 10:
						infoList = MK.infoList64;
						break;
					case 11:
						infoList = MK.infoList60;
						break;
					case 12:
						infoList = MK.infoList62;
						break;
					case 13:
						infoList = MK.infoList56;
						break;
					case 14:
						infoList = MK.infoList66;
						break;
					case 15:
						infoList = MK.infoList57;
						break;
					case 16:
						infoList = MK.infoList67;
						break;
					case 17:
						infoList = MK.infoList58;
						break;
					case 18:
						infoList = MK.infoList59;
						break;
					case 19:
						infoList = MK.infoList19;
						break;
					case 20:
						infoList = MK.infoList65;
						break;
					case 21:
						infoList = MK.infoList63;
						break;
					case 22:
						infoList = MK.infoList09;
						break;
					case 23:
						infoList = MK.infoList10;
						break;
					case 24:
						infoList = MK.infoList42;
						break;
					case 25:
						infoList = MK.infoList38;
						break;
					case 26:
						infoList = MK.infoList35;
						break;
					case 27:
						infoList = MK.infoList68;
						break;
					case 28:
						infoList = MK.infoList45;
						break;
					case 29:
						infoList = MK.infoList46;
						break;
					case 30:
						infoList = MK.infoList08;
						break;
					case 31:
						infoList = MK.infoList61;
						break;
					case 32:
						infoList = MK.infoList17;
						break;
					case 33:
						infoList = MK.infoList33;
						break;
					case 34:
						infoList = MK.infoList73;
						break;
					case 35:
						infoList = MK.infoList71;
						break;
					case 36:
						infoList = MK.infoList72;
						break;
					// Index 37 returns immediately with RP's result. This bypasses the null check
					// below, and RP raises U without one.
					case 37:
						return MK.RP();
					}
				}
			}
			// Any non-null infoList means the key was recognised, whether or not any handler
			// exists.
			if (infoList != null)
			{
				// This is the only place in the class that checks U for null. With no handler
				// attached, nothing is sent, but OP still returns true.
				if (MK.U != null)
				{
					MK.U(infoList);
				}
				return true;
			}
			// Reached for a null key or an unknown key.
			return false;
		}
	}
}
