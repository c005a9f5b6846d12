/*
 * Each nested scope holds the state for one group of lookup predicates: StepMatchScope tests time
 * windows and transfer steps against one start time and item id, and SkuImageScope finds one SKU's
 * image among file paths.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraroRo.Model;
using DraroRo.TPL;

namespace DraroRo.UC
{
	public partial class UC_UploadLBback1 : UserControl
	{
		
		private sealed partial class UploadScope
		{
			public UploadScope()
			{
			}
		}

		private sealed class StepMatchScope
		{
			public DateTime timeStart;

			public string itemid;

			public StepTranferEntity step_cg;

			public Func<KeyValuePair<DateTime, DateTime>, bool> inRangePredicate;

			public StepMatchScope()
			{
			}

			internal bool IsInRange(KeyValuePair<DateTime, DateTime> x)
			{
				// Both bounds are strict, so a start time equal to either end of the window is out
				// of range.
				return timeStart > x.Key && timeStart < x.Value;
			}

			internal bool MatchesOutId(StepTranferEntity x)
			{
				return x.outid == itemid;
			}

			internal bool MatchesOutIdSecond(StepTranferEntity x)
			{
				return x.outid == itemid;
			}
		}

		private sealed class SkuImageScope
		{
			public SkuEntity subcolor;

			public SkuImageScope()
			{
			}

			internal bool MatchesLongHashName(string x)
			{
				// The leading backslash makes the hash the whole file name, not just its ending.
				return x.Contains("\\" + Helper.MD5(this.subcolor.skuName_Old, 32) + ".jpg");
			}

			internal bool MatchesShortHashName(string x)
			{
				return x.Contains("\\" + Helper.MD5(this.subcolor.skuName_Old, 16) + ".jpg");
			}

			internal bool MatchesSkuName(string x)
			{
				// Removes '/', '*' and ':', which Windows file names cannot contain, so "A/B"
				// matches "AB.jpg". With no backslash, any name ending in it also matches; a null
				// skuName2 is skipped.
				return x.Contains(this.subcolor.skuName_Old.Replace("/", "").Replace("*", "").Replace(":", "") + ".jpg") || (this.subcolor.skuName2 != null && x.Contains(this.subcolor.skuName2.Replace("/", "").Replace("*", "").Replace(":", "") + ".jpg"));
			}
		}
	}
}
