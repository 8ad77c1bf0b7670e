/*
 * Registers no actions. It only reports CHAT while the chat panel is open, otherwise BASIC.
 */
using UnityEngine;

internal class ChatStateKeyController : BaseKeyController
{
  public ChatStateKeyController()
  {
  }

  public override IngameState CheckState()
  {
    if (Ingame_Panel<ChattingManager>.inst.IsOpened())
      return IngameState.CHAT;
    return IngameState.BASIC;
  }
}
