/*
 * Holds a token string with its creation time and lifetime, which default to Configuration.Now and
 * fifteen minutes.
 */
using System;

namespace tornevo.Core.Aws;


public class AWSAuthToken
{
	public AWSAuthToken(string value,
		DateTime? created = null,
		TimeSpan? expirationPeriod = null)
	{
		this.ExpirationPeriod = expirationPeriod ?? TimeSpan.FromMinutes(15);
		this.Value = value;
		this.Created = created ?? Configuration.Now;
	}

	public String Value { get; set; }
	public DateTime Created { get; set; }
	public TimeSpan ExpirationPeriod { get; set; }

	internal bool IsValid()
	{
		var l_Value = this.Value;

		// A null value is never valid, and the age must be strictly under the period.
		return l_Value != null
			&& Configuration.Now.Subtract(this.Created).TotalMinutes
				< this.ExpirationPeriod.TotalMinutes;
	}
}
