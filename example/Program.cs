/*
 * Command-line round trip: loads the workbook at the first path, prints its seven document
 * properties, optionally replaces the title, and saves the workbook to the second path.
 */
using System;
using System.IO;

using Infragistics.Documents.Excel;

internal static class Program
{
	private static int Main(String[] args)
	{
		if (args.Length < 2)
		{
			Console.WriteLine("usage: dotnet run --project example -- IN.xlsx OUT.xlsx [TITLE]");
			return 1;
		}

		Workbook workbook;
		using (FileStream input = File.OpenRead(args[0]))
			workbook = Workbook.Load(input);

		DocumentProperties properties = workbook.DocumentProperties;
		Console.WriteLine("Title: " + properties.Title);
		Console.WriteLine("Subject: " + properties.Subject);
		Console.WriteLine("Author: " + properties.Author);
		Console.WriteLine("Keywords: " + properties.Keywords);
		Console.WriteLine("Comments: " + properties.Comments);
		Console.WriteLine("Category: " + properties.Category);
		Console.WriteLine("Status: " + properties.Status);

		// A third argument replaces the title even when it is empty; only a missing third argument
		// keeps the loaded title.
		if (args.Length > 2)
			properties.Title = args[2];

		using (FileStream output = File.Create(args[1]))
			workbook.Save(output);
		return 0;
	}
}
