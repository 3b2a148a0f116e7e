/*
 * Finds the Premiere Pro preferences file under the user's roaming application data and caches
 * that file and its folder in two static fields. Both public getters call FindProfileDirectory,
 * which returns at once when both fields are set, so the search repeats until it succeeds and is
 * skipped afterwards. The search first reads an appData path out of each "PPro Preferences
 * version*" file and looks in that folder. When no such file exists, it falls back to the newest
 * "Preferences version*" file. SetPreferencesFilePath is the only method that fills both fields,
 * and it is internal, so it can also be called directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zalbevan.PremiereProHelpers;

public static class PremiereProHelper
{
	private static string _profileDirectory;

	private static string _preferencesFilePath;

	public static bool CepPluginInstalled()
	{
		// Looks in the machine-wide CEP extensions folder, not the per-user one.
		return Directory.Exists(Path.Combine(GetCepDirectory(), "io.zalbevan.PluginFramework"));
	}

	public static string GetProfileDirectory()
	{
		FindProfileDirectory();
		return _profileDirectory;
	}

	public static string GetCepDirectory()
	{
		return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Adobe", "CEP", "extensions");
	}

	public static string GetPreferencesFilePath()
	{
		FindProfileDirectory();
		return _preferencesFilePath;
	}

	private static void FindProfileDirectory()
	{
		// Both values must be non-empty to skip the search; if only one is set, the search runs
		// again and clears both first.
		if (!string.IsNullOrEmpty(_profileDirectory) && !string.IsNullOrEmpty(_preferencesFilePath))
		{
			return;
		}
		try
		{
			Tracer.Trace("PremiereProHelper.FindProfileDirectory");
			_profileDirectory = null;
			_preferencesFilePath = null;
			DirectoryInfo directoryInfo = new DirectoryInfo(GetPremiereProDataDirectory());
			Tracer.Trace("[PremiereProHelper] - Searching directory: " + directoryInfo.FullName + "\\");
			if (!directoryInfo.Exists)
			{
				Tracer.Warning("[PremiereProHelper] - ProfileDirectory does not exist.");
				return;
			}
			// The search is recursive, so preference files in any subfolder count.
			FileInfo[] files = directoryInfo.GetFiles("PPro Preferences version*", SearchOption.AllDirectories);
			if (files.Length == 0)
			{
				Tracer.Warning("   Extension preference file not found, checking user data..");
				files = directoryInfo.GetFiles("Preferences version*", SearchOption.AllDirectories);
				if (files.Length == 0)
				{
					Tracer.Warning("   Preference file not found");
					return;
				}
				// Sorting by LastWriteTime and taking Last picks the most recently written file.
				SetPreferencesFilePath(files.OrderBy(fi => fi.LastWriteTime).Last().FullName);
				return;
			}
			if (files.Length > 1)
			{
				Tracer.Warning($"{files.Length} preference files found. Using first file found..");
			}
			foreach (FileInfo fileInfo in files)
			{
				Tracer.Trace("   - file: " + fileInfo.FullName + "\\");
				// Group 1 captures everything between appData=" and " appDataPath; the greedy
				// pattern runs to the last such closing text in the file.
				Match match = Regex.Match(File.ReadAllText(fileInfo.FullName), "appData=\"([\\s\\S]+)\" appDataPath");
				if (match == null || !match.Success || match.Groups.Count != 2)
				{
					Tracer.Warning("ERROR: Invalid appData path in preferences file.");
					continue;
				}
				// The captured appData path is resolved relative to the folder of the file being
				// read, and searched for "Preferences version*" as the fallback branch does.
				DirectoryInfo appDataDirectory = new DirectoryInfo(Path.Combine(fileInfo.DirectoryName, match.Groups[1].Value));
				Tracer.Trace("Searching profile preferences folder: " + appDataDirectory.FullName + "\\");
				// A missing folder yields an empty array, which leads to the warning below.
				FileInfo[] found = appDataDirectory.Exists ? appDataDirectory.GetFiles("Preferences version*", SearchOption.AllDirectories) : new FileInfo[0];
				if (found.Length > 0)
				{
					// Each accepted file overwrites the previous result, so the last one in the
					// list wins; within a folder the most recently written file wins.
					SetPreferencesFilePath(found.OrderBy(fi => fi.LastWriteTime).Last().FullName);
				}
				else
				{
					Tracer.Warning("ERROR: Profile preferences folder does not exist: " + appDataDirectory + "\\");
				}
			}
		}
		catch (Exception ex)
		{
			// Any I/O or parsing error is logged and swallowed; the fields keep whatever they held
			// at that point, so the getters may return null.
			Tracer.Warning("[PremiereProHelper.findProfileDir()] ERROR: Could not determine profile directory.", ex);
		}
	}

	private static string GetPremiereProDataDirectory()
	{
		// Roaming per-user application data, in contrast to the machine-wide CEP folder.
		return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Adobe", "Premiere Pro");
	}

	internal static void SetPreferencesFilePath(string preferencesFilePath)
	{
		// The folder is taken from the file path, e.g. "X\Y\Preferences version 1" gives "X\Y".
		_profileDirectory = Path.GetDirectoryName(preferencesFilePath);
		_preferencesFilePath = preferencesFilePath;
		Tracer.Trace("[PremiereProHelper] - Profile Directory: " + _profileDirectory + "\\");
		Tracer.Trace("[PremiereProHelper] - Preference File: " + _preferencesFilePath + "\\");
	}
}
