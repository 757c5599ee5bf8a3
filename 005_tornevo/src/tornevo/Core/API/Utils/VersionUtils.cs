using System;

namespace tornevo.Core.API.Utils
{
   public static class VersionUtils
{
	// Get the total number of build increments needed to reach the target version
	public static Result<int> GetTotalDifferenceSteps(this Version initialVersion, Version targetVersion)
	{
		Result<int> ret = new();
		if (initialVersion == null || targetVersion == null)
			ret.AddError("Version cannot be null");
		// With a null version this comparison still runs; the lifted operator treats null as
		// smallest and does not throw.
		if (targetVersion < initialVersion)
			ret.AddError("Target version must be greater than initial version");
		if (ret.HasErrors)
			return ret;
		int steps = 0;

		// Counts one step per build bump, e.g. 1.0.98 to 1.1.0 with maxBuild 99 takes two steps.
		while (initialVersion < targetVersion)
		{
			initialVersion = initialVersion.IncrementVersion();
			steps++;
		}

		ret.Object = steps;
		return ret;
	}

	// Increment the version according to the max-build/minor/major rules
	public static Version IncrementVersion(this Version version, int maxBuild = 99, int maxMinor = 99, int maxMajor = 99)
	{
		// Revision is dropped; only major, minor and build are carried into the new Version.
		int newBuild = version.Build + 1;
		int newMinor = version.Minor;
		int newMajor = version.Major;

		// Handle build overflow
		if (newBuild > maxBuild)
		{
			newBuild = 0;
			newMinor++;
		}

		// Handle minor overflow
		if (newMinor > maxMinor)
		{
			newMinor = 0;
			newMajor++;
		}

		// Handle major overflow (or simply allow for incremental growth if exceeding the max)
		if (newMajor > maxMajor)
		{
			// With the defaults, incrementing 99.99.99 throws here.
			throw new Exception("Version is too high");
		}

		return new Version(newMajor, newMinor, newBuild);
	}

	// May it looks better
	public static string FormatVersion(this Version version, bool includeRevision = false)
	{
		// Minor and build are zero-padded to two digits, so 1.2.3 becomes "1.02.03".
		string ret = $"{version.Major}.{version.Minor:D2}.{version.Build:D2}";
		if (includeRevision)
			ret = $"{ret}.{version.Revision:D2}";
		return ret;
	}
}
}
