/*
 * Holds compile-time project name, credit and developer strings.
 */
namespace Hive
{
	public class HiveConst
	{
		public const string ProjectShortName = "Hive";
		public const string ProjectFullName = "Project Hive";
		public const string ProjectCopyrigths = "© 2014-2016 Project Hive community";
		public const string ProjectDeveloper = "Project Hive community";
	}
}
