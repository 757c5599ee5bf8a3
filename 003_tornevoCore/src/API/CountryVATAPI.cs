/*
 * Deletes, batch-edits and validates country VAT rate records (FPA) through the shared
 * Configuration.conn connection. Delete runs ValidateDelete first. It then disables records with a
 * positive code and physically removes the rest. Edit validates each record in descending code
 * order and stops at the first failure. Instead of saving a new record, Edit re-enables a disabled
 * record that matches it. Validate returns null when a record passes and a single ResultItem when
 * it fails. It checks required values, the range of internal codes, one enabled rate per category
 * and country, and the rate order between categories.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace tornevo.Core.API
{
	internal class CountryVATAPI : APIClass
	{
		/// <summary>
		/// Validation items are merged into a new Result, so the caller gets only the items and not
		/// the validation object itself.
		/// </summary>
		internal static Result Delete(Provider<FPA> provider)
		{
			Result e = new Result();
			FPA obj = provider.Object;
			Result result = CountryVATAPI.ValidateDelete(obj);
			if (!result.Finished)
			{
				e.MergeItems(result);
				Result result2 = e;
				return result2;
			}
			// A positive code is kept in the table and only disabled, so rows that still refer to
			// it stay valid. A zero or negative code is deleted outright.
			if (obj.Code > 0)
			{
				obj.Enabled = false;
				obj.SaveChanges(false, false, null);
				Result result3 = e;
				return result3;
			}
			obj.Delete(false, false, false, false);
			return e;
		}

		/// <summary>
		/// The outcome depends only on what result.Check records from CheckInternalRecord; Delete
		/// reads the returned Finished flag.
		/// </summary>
		internal static Result ValidateDelete(FPA obj)
		{
			Result result = new Result();
			bool flag = !result.Check(CommonAPI.CheckInternalRecord<FPA>(obj));
			Result result2;
			if (flag)
			{
				result2 = result;
			}
			else
			{
				result2 = result;
			}
			return result2;
		}

		/// <summary>
		/// Sorting by Code descending handles existing positive codes before new negative ones. For
		/// example, codes 5, -1 and -2 are processed in that order. Records saved before a
		/// validation failure are not undone here.
		/// </summary>
		internal static Result<FPA> Edit(IEnumerable<FPA> list)
		{
			Result<FPA> result = new Result<FPA>();
			foreach (FPA fpa in (from x in list
			orderby x.Code descending
			select x))
			{
				Provider<FPA> obj = new Provider<FPA>(fpa, 0L);
				ResultItem resultItem = CountryVATAPI.Validate(obj);
				bool flag = resultItem != null;
				if (flag)
				{
					result.Items.Add(resultItem);
					return result;
				}
				// A negative code marks a new record. If a disabled record with the same country,
				// category and rates exists, it is re-enabled and the new object is skipped rather
				// than saved.
				bool flag2 = fpa.Code < 0;
				if (flag2)
				{
					FPA disabledWithSameValues = CountryVATAPI.GetDisabledWithSameValues(fpa);
					bool flag3 = disabledWithSameValues != null;
					if (flag3)
					{
						disabledWithSameValues.Enabled = true;
						disabledWithSameValues.SaveChanges(false, false, null);
						continue;
					}
				}
				fpa.SaveChanges(false, false, null);
			}
			return result;
		}

		/// <summary>
		/// The query selects disabled rows with another code, the same rate category and the same
		/// country; a null cntr_code is treated as 1 by COALESCE. RateValue and ReducedRateValue
		/// are then matched exactly in memory. The method returns the first match, or null.
		/// </summary>
		private static FPA GetDisabledWithSameValues(FPA vts)
		{
			IEnumerable<FPA> ps = Configuration.conn.ORMListObject<FPA>(string.Format("\r\n        fpa_code <> {0}    \r\nAND     COALESCE(cntr_code,1) = {1}\r\nAND     fpa_type = {2}\r\nAND     fpa_enabled = 0", vts.Code, vts.CountryCode, vts.RateCategory), null, null, null, true, false, true, -1);
			bool flag = ps.Any<FPA>();
			if (flag)
			{
				FPA fpa = ps.FirstOrDefault((FPA x) => x.RateValue == vts.RateValue && x.ReducedRateValue == vts.ReducedRateValue);
				bool flag2 = fpa != null;
				if (flag2)
				{
					return fpa;
				}
			}
			return null;
		}

		/// <summary>
		/// The checks run in a fixed order and the first failure is returned. An object with no
		/// changed properties skips every check and counts as valid.
		/// </summary>
		internal static ResultItem Validate(Provider<FPA> provider)
		{
			FPA obj = provider.Object;
			ResultItem resultItem = null;
			bool flag = !obj.GetChangedProperties().Any<KeyValuePair<PropertyInfo, ModelAttributes>>();
			ResultItem result;
			if (flag)
			{
				result = null;
			}
			else
			{
				// CheckAboveZero returns a message template that is filled with the field name,
				// and the failing field is set on the item.
				resultItem = CommonAPI.CheckAboveZero<FPA>(provider, "CountryCode");
				bool flag2 = resultItem != null;
				if (flag2)
				{
					resultItem.Field = "CountryCode";
					resultItem.Message = string.Format(resultItem.Message, "CountryCode");
					result = resultItem;
				}
				else
				{
					// Codes from 1 to 999 are internal records and cannot be changed here.
					bool flag3 = obj.Code > 0 && obj.Code < 1000;
					if (flag3)
					{
						resultItem = new ResultItem(null, null, null, null);
						resultItem.Message = "Cannot update or delete internal record.";
						result = resultItem;
					}
					else
					{
						resultItem = CommonAPI.CheckAboveZero<FPA>(provider, "RateCategory");
						bool flag4 = resultItem != null;
						if (flag4)
						{
							resultItem.Field = "RateCategory";
							resultItem.Message = string.Format(resultItem.Message, "RateCategory");
							result = resultItem;
						}
						else
						{
							resultItem = CommonAPI.CheckAboveZero<FPA>(provider, "Rate");
							bool flag5 = resultItem != null;
							if (flag5)
							{
								resultItem.Field = "Rate";
								resultItem.Message = string.Format(resultItem.Message, "Rate");
								result = resultItem;
							}
							else
							{
								resultItem = CommonAPI.CheckAboveZero<FPA>(provider, "ReducedRate");
								bool flag6 = resultItem != null;
								if (flag6)
								{
									resultItem.Field = "ReducedRate";
									resultItem.Message = string.Format(resultItem.Message, "ReducedRate");
									result = resultItem;
								}
								else
								{
									// Loads every other FPA row for the same country, enabled or
									// not; the checks below filter on Enabled in memory.
									IEnumerable<FPA> source = Configuration.conn.ORMListObject<FPA>(string.Format("\r\n        fpa_code <> {0}    \r\nAND     COALESCE(cntr_code,1) = {1}", obj.Code, obj.CountryCode), null, null, null, true, false, true, -1);
									bool flag7 = source.Any((FPA x) => x.Enabled && x.RateCategory == obj.RateCategory);
									if (flag7)
									{
										resultItem = new ResultItem(null, null, null, null);
										resultItem.Message = "VAT rate for this category and country already exists";
										result = resultItem;
									}
									else
									{
										// A conflict exists when a lower category has a standard
										// or reduced rate less than or equal to this record's, or
										// a higher category has one greater than or equal to it.
										// Rates must therefore strictly fall as the category
										// number rises. For example, if category 1 is 24/13, a
										// category 2 at 24/6 fails because 24 <= 24.
										FPA fpa = source.FirstOrDefault((FPA x) => x.Enabled && (((x.RateValue <= obj.RateValue || x.ReducedRateValue <= obj.ReducedRateValue) && x.RateCategory < obj.RateCategory) || ((x.RateValue >= obj.RateValue || x.ReducedRateValue >= obj.ReducedRateValue) && x.RateCategory > obj.RateCategory)));
										bool flag8 = fpa != null;
										if (flag8)
										{
											resultItem = new ResultItem(null, null, null, null);
											bool flag9 = fpa.RateCategory < obj.RateCategory;
											if (flag9)
											{
												// Field names the standard rate when that rate
												// breaks the order, otherwise the reduced rate.
												resultItem.Field = ((fpa.RateValue <= obj.RateValue) ? "Rate" : "ReducedRate");
												bool flag10 = fpa.RateValue <= obj.RateValue || fpa.ReducedRateValue <= obj.ReducedRateValue;
												if (flag10)
												{
													resultItem.Message = Resource1.CountryVAT_InvalidVATRate;
												}
											}
											else
											{
												bool flag11 = fpa.RateCategory > obj.RateCategory;
												if (flag11)
												{
													resultItem.Field = ((fpa.RateValue >= obj.RateValue) ? "Rate" : "ReducedRate");
													bool flag12 = fpa.RateValue >= obj.RateValue || fpa.ReducedRateValue >= obj.ReducedRateValue;
													if (flag12)
													{
														resultItem.Message = Resource1.CountryVAT_InvalidVATRate;
													}
												}
											}
											result = resultItem;
										}
										else
										{
											result = null;
										}
									}
								}
							}
						}
					}
				}
			}
			return result;
		}
	}
}
