using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// Application, Screen and the stand-in's windows are one per process: the tests run one after another,
// collection by collection in the order of their names, so that the program's own run (which ends by
// freeing Application's screen and mouse) comes last.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("TestCurveFit.Tests.ByName", "TestCurveFit.Tests")]

namespace TestCurveFit.Tests
{
	/// <summary>
	/// The attribute above names this type and assembly as strings, so renaming either breaks the
	/// lookup.
	/// </summary>
	public class ByName : ITestCollectionOrderer
	{
		public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
		{
			// The default string comparer is culture-sensitive, so case and punctuation may not
			// sort by ordinal value.
			return testCollections.OrderBy(c => c.DisplayName);
		}
	}
}
