/*
 * Declares the callbacks an implementer supplies to react to game events. These cover login and
 * connection state, room and board listings, seat, ready and owner changes, card moves and game
 * endings, and turn-based army play with positions, firing, HP and wind. They also cover friends,
 * clans, rankings, registration, avatars and text messages. Collections arrive as MyVector, and
 * per-board events identify the table by sbyte room and board ids. No method returns a value, so
 * every result reaches the implementer only through these calls.
 */
using Assets.lib.monolib;
using UnityEngine;

public interface IGameLogicHandler
{
	void onLoginSuccess();

	void onLoginFail(string reason);

	void onConnectOK();

	void onConnectFail();

	void onDisconnect();

	void onRoomList(MyVector roomList);

	void onBoardList(sbyte roomID, MyVector boardList);

	/// <summary>
	/// The owner id, the money amount, the player list and the map byte all arrive together in this
	/// one call.
	/// </summary>
	void onJoinGameSuccess(int ownerID, int money, MyVector players, sbyte map);

	void onJoinGameFail(string reason);

	void onSomeOneJoinBoard(int seat, PlayerInfo joinPersonInfo);

	void onSomeOneLeaveBoard(int leave, int newOwner);

	void onSomeOneReady(int id, bool isReady);

	void onOwnerSetMoney(int money);

	void onChatFromBoard(string text, int from);

	void onKicked(int kicked, string reason);

	/// <summary>
	/// Here boardID comes before roomID, the reverse of onMove and the other per-board calls, so
	/// match arguments by name.
	/// </summary>
	void onStartGame(sbyte boardID, sbyte roomID, MyVector myCards, int whoMoveFirst, sbyte interval);

	void onMove(sbyte roomID, sbyte boardID, int whoMove, sbyte[] movedCards, int nextMove);

	void onForceLose(sbyte roomID, sbyte boardID, int whoLose);

	void onMoveAndWin(sbyte roomID, sbyte boardID, int whoWin, sbyte x1, sbyte y1);

	void onOpponentWantDraw(sbyte roomID, sbyte boardID);

	void onGameDraw(sbyte roomID, sbyte boardID);

	void onDenyDraw(sbyte roomID, sbyte boardID);

	void onWantLose(sbyte roomID, sbyte boardID, int whoLose);

	void onRichestList(int page, MyVector richestList);

	void onStrongestList(int page, MyVector strongestList);

	void onRegisterInfo(string username, bool available, string smsPrefix, string sendTo);

	void onRegisterInfo2(string content, bool available, string sendTo);

	void onChargeMoneySms(string content, string sendTo);

	void onFriendList(MyVector friendList);

	void onClanMemberList(sbyte page, MyVector memberList);

	void onInviteList(MyVector inviteList);

	void onSearchResult(MyVector searchList);

	void onAddFriendResult(int addResult);

	void onDelFriendResult(int delResult);

	void onMatchResult(MyVector matchResult);

	void onChatFrom(MsgInfo msg);

	void onMyUserData(UserData userData);

	void onAvatar(AvatarInfo avi);

	void onPing();

	void onAvatarList(MyVector avs);

	void onBuyAvtarSuccess(short id);

	void onMoneyInfo(MyVector mni);

	void onServerMessage(string msg);

	void onServerInfo(string info);

	void onVersion(string info, string url);

	void onAdminCommandResponse(string responseText);

	void onSomeOneFinish(sbyte roomID, sbyte boardID, int whoFinish, sbyte finishPosition, int dMoney, int dExp);

	void onStopGame(sbyte roomID, sbyte boardID, int whoShowCards, sbyte[] cardsShow);

	/// <summary>
	/// This also takes boardID before roomID, followed by the error text.
	/// </summary>
	void onMoveError(sbyte boardID, sbyte roomID, string info);

	void onSetMoneyError(string error);

	/// <summary>
	/// Player positions come as two separate short arrays, one for x values and one for y values.
	/// </summary>
	void onStartArmy(sbyte mapID, sbyte timeInterval, short[] playerX, short[] playerY);

	void onMoveArmy(sbyte whoMove, short x, short y);

	void onUpdateXY(sbyte whoUpdateXY, short x, short y);

	/// <summary>
	/// Fire events carry the shooter, the type, a short position, a short angle and an sbyte force.
	/// </summary>
	void onFireArmy(sbyte whoFire, sbyte type, short x, short y, short angle, sbyte force);

	void onUpdateHP(sbyte whoUpdateHP, short nextHP);

	void onNextTurn(sbyte whoNext);

	void onWind(sbyte wind);

	void onUseItem(int whoUse, sbyte item);

	void onChooseGun(int userID, sbyte itemGun);

	void onMapChanged(sbyte map);

	void onChangeTeam(int playerID, sbyte side);

	void onBonusMoney(int whoBonus, int moneyBonus, int newMoney);

	void onURL(string info, string url, sbyte Auto);

	/// <summary>
	/// Delivers an Image paired with its short id.
	/// </summary>
	void onGetImage(short id, Image img);

	void onXepHanglist(sbyte type, sbyte page, MyVector v, string title);
}
