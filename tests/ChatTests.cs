/*
 * Plays through the scripted chat in the desktop scene, opened from its icon before each test, and
 * checks its states, messages and buttons. The yes path leads to the mother question and, after an
 * answer, to LockedOff. The no path waits for a reboot, pings again in different words, and can
 * then reach the same question.
 */
using Xunit;

public class ChatTests : SceneTest
{
	ChatBox chat;

	public ChatTests()
	{
		Load("desktop");
		Act("ChatIcon Toggle");
		chat = Get<ChatBox>("Chat");
	}

	/// <summary>
	/// Types the keys, submits them and waits the given seconds for the reply.
	/// </summary>
	static void Say(string keys, float wait)
	{
		Act("ChatInput Type " + keys, "Chat SubmitChat", "wait " + wait);
	}

	[Fact]
	public void YesLeadsToTheMotherQuestionAndTheAnswerLocksOff()
	{
		Assert.Contains("SB: Como está indo aí?", ChatLines());
		Assert.True(chat.chimeSFX.isPlaying);
		// Only "s" of "Sxm" stays in the field, so the next Say completes "sim".
		Act("ChatInput Type Sxm");
		Assert.Equal("s", chat.myInputField.text);
		Say("im", 4.1f);
		Assert.Contains("Arquivo_PC: sim", ChatLines());
		Assert.Equal("MotherQuestion", chat.state);
		Assert.Contains("o que ela fez?", ChatLines());
		Assert.True(chat.myInputField.interactable);
		Say("não", 3.6f);
		Assert.Contains("SB: Isso é compreensível, Sarah.", ChatLines());
		Act("wait 1.1");
		Assert.Equal("LockedOff", chat.state);
		Assert.True(chat.myChatButton.gameObject.activeSelf);
		Act("Chat reboot");
		Assert.True(chat.userOfflineMsg.gameObject.activeSelf);
	}

	[Fact]
	public void NoWaitsLogsOffAndRebootPingsAgainInVariants()
	{
		Say("n", 2.1f);
		Assert.Contains("Arquivo_PC: não", ChatLines());
		Assert.Contains("SB: Ok. Vou esperar um pouco mais.", ChatLines());
		// After no and a short wait, the chat needs a reboot, with input disabled and the chat
		// button shown.
		Act("wait 1.1");
		Assert.Equal("NeedsReboot", chat.state);
		Assert.False(chat.myInputField.interactable);
		Assert.True(chat.myChatButton.gameObject.activeSelf);
		Act("Chat reboot", "wait 2.1");
		Assert.False(chat.myChatButton.gameObject.activeSelf);
		Assert.Equal("SecondPing", chat.state);
		Assert.Contains("SB: Hei. Terminou?", ChatLines());
		Say("não", 2.1f);
		Assert.Contains("SB: Ok. Leve o tempo que precisar.", ChatLines());
		Act("wait 1.1", "Chat reboot", "wait 2.1");
		Assert.Contains("SB: Hei. Acabou?", ChatLines());
		Say("sim", 4.1f);
		Assert.Equal("MotherQuestion", chat.state);
		Assert.False(chat.userOfflineMsg.gameObject.activeSelf);
	}

	/// <summary>
	/// Submitting an empty field and rebooting before one is asked for add no line. The chat stays
	/// in FirstPing with nothing awaited and the offline message hidden.
	/// </summary>
	[Fact]
	public void EmptySubmitAndEarlyRebootDoNothing()
	{
		int count = ChatLines().Count;
		Act("Chat SubmitChat", "Chat reboot", "wait 5");
		Assert.Equal(count, ChatLines().Count);
		Assert.Equal("FirstPing", chat.state);
		Assert.Equal(0, chat.waitingForResponse);
		Assert.False(chat.userOfflineMsg.gameObject.activeSelf);
	}
}
