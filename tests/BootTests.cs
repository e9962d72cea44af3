using System.IO;
using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void Boot_ShowsLoadingImageThenOpensGarageAndWritesDefaultOptions() {
		Play.New();
		Play.Do("frames 1");
		Assert.Equal("loadENG", Play.Drawn("loadENG").text);
		Play.Do("frames 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Play.Drawn("Into town"));
		Assert.Equal(7, File.ReadAllLines(Path.Combine(Play.Folder, "option.solvaro")).Length);
	}
}
