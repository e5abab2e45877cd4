using Xunit;
public class SmokeTest : SceneTest
{
	[Fact]
	public void Runs()
	{
		Load("desktop");
		Assert.Equal(3, Get<NewUIDatabase>("Database").dataUID.Count);
	}
}
