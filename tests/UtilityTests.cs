/*
 * LoadXML on a file that is not XML returns the given default, or returns false and leaves the ref
 * value alone. SaveXML then overwrites the file so that it loads.
 */
using System.IO;
using SelvaLix;
using Xunit;

namespace AccuLine.Tests
{
	public class UtilityTests
	{
		[Fact]
		public void AFileThatIsNoXmlGivesTheDefaultAndCanBeSavedOver()
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "<not xml");
			Assert.Equal(7, Utility.LoadXML(file, 7));
			int value = 3;
			Assert.False(Utility.LoadXML(file, ref value));
			Assert.Equal(3, value);

			Assert.True(Utility.SaveXML(file, 42));
			Assert.True(Utility.LoadXML(file, ref value));
			Assert.Equal(42, value);
			File.Delete(file);
		}
	}
}
