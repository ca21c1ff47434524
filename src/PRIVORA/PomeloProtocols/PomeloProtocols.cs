/*
 * Holds route strings for Pomelo requests and pushed events as compile-time constants in two
 * namespaces. Request routes follow a server.handler.method pattern, and the class nesting repeats
 * that path, so connector.entryHandler.login in code reads the same as its string. The PRIVORA set
 * also carries push event names, which are bare identifiers without dots. The BRIVABEX set repeats
 * PRIVORA's connector and gate routes word for word and adds six login-related entries. Nothing
 * here holds state or runs logic; callers read the constants directly.
 */
namespace PRIVORA.PomeloProtocols {
	/// <summary>
	/// Only a container for the nested entryHandler. Its empty public constructor allows instances,
	/// but every member below is const and is reached through the type name.
	/// </summary>
	public class connector  {
		public connector () {}
		/// <summary>
		/// Every value here is connector.entryHandler. plus the member's exact name, so a route can
		/// be found by its member name alone.
		/// </summary>
		public class entryHandler {
			/// <summary>
			/// C# inlines const strings into each caller at compile time, so a changed value
			/// reaches other assemblies only after they are rebuilt.
			/// </summary>
			public const string entry = "connector.entryHandler.entry";
			public const string login = "connector.entryHandler.login";
			public const string signLogin = "connector.entryHandler.signLogin";
			public const string tryEntry = "connector.entryHandler.tryEntry";
			public const string getServerUser = "connector.entryHandler.getServerUser";
			public const string getServerUserInfo = "connector.entryHandler.getServerUserInfo";
			public const string signToken = "connector.entryHandler.signToken";
			public const string checkUPayLogin = "connector.entryHandler.checkUPayLogin";
			public const string check360Login = "connector.entryHandler.check360Login";
			public const string check360GuestLogin = "connector.entryHandler.check360GuestLogin";
			public const string checkWeChatLogin = "connector.entryHandler.checkWeChatLogin";
			public const string weChatNickName = "connector.entryHandler.weChatNickName";
			public const string checkTouTiaoLogin = "connector.entryHandler.checkTouTiaoLogin";
			public const string loginByPhoneNumberAndSmscode = "connector.entryHandler.loginByPhoneNumberAndSmscode";
			public const string visterLogin = "connector.entryHandler.visterLogin";
			public const string sendSmscode = "connector.entryHandler.sendSmscode";
			public const string resetPasswrod = "connector.entryHandler.resetPasswrod";
			public const string verifyToken = "connector.entryHandler.verifyToken";
			public const string checkWeChatToken = "connector.entryHandler.checkWeChatToken";
			public const string registerAccount = "connector.entryHandler.registerAccount";
			public const string loginByUsernameAndPassword = "connector.entryHandler.loginByUsernameAndPassword";
			public const string userAgreement = "connector.entryHandler.userAgreement";
		}
	}

	/// <summary>
	/// Holds one route, on the gate server rather than the connector, in the same nested-class
	/// layout.
	/// </summary>
	public class gate  {
		public gate () {}
		public class gateHandler {
			public const string queryEntry = "gate.gateHandler.queryEntry";
		}
	}

	/// <summary>
	/// Unlike the request containers, this class has no nested handler class and declares no
	/// constructor, so C# supplies a public parameterless one. Names sit directly on pushMessage.
	/// </summary>
	public class pushMessage  {
		/// <summary>
		/// Push names carry no server or handler prefix. Each value is the plain event name, which
		/// equals the member name apart from one case difference at the end of the list.
		/// </summary>
		public const string pomeloPushInfo = "pomeloPushInfo";
		public const string notifyClubWaitMatch = "notifyClubWaitMatch";
		public const string notifyClubEntryQualifyMatch = "notifyClubEntryQualifyMatch";
		public const string cancelQualifySignUpRoom = "cancelQualifySignUpRoom";
		public const string notifyClubQualifyChangeStage = "notifyClubQualifyChangeStage";
		public const string startChallenge = "startChallenge";
		public const string notifyClientQualifyEnd = "notifyClientQualifyEnd";
		public const string notifyClubQualifyOverMatch = "notifyClubQualifyOverMatch";
		public const string updateChatInfo = "updateChatInfo";
		public const string notifyRemoveLeaseCoach = "notifyRemoveLeaseCoach";
		public const string notifyClubRedPoints = "notifyClubRedPoints";
		public const string notifyClubAddEnery = "notifyClubAddEnery";
		public const string notifyClubUpdateProhibitTime = "notifyClubUpdateProhibitTime";
		public const string reStoreGame = "reStoreGame";
		public const string notifyVistorOffline = "notifyVistorOffline";
		public const string notifyClientResetQualifySeasonScore = "notifyClientResetQualifySeasonScore";
		/// <summary>
		/// Twelve of the thirteen names from here to notifyDoubleRowCardInfo share the
		/// notifyDoubleRow prefix; notifyFriendState sits among them without it.
		/// </summary>
		public const string notifyDoubleRowInvitation = "notifyDoubleRowInvitation";
		public const string notifyDoubleRowRoomPlayerInfos = "notifyDoubleRowRoomPlayerInfos";
		public const string notifyDoubleRowFriendList = "notifyDoubleRowFriendList";
		public const string notifyFriendState = "notifyFriendState";
		public const string notifyDoubleRowSelectLineup = "notifyDoubleRowSelectLineup";
		public const string notifyDoubleRowWaitMatch = "notifyDoubleRowWaitMatch";
		public const string notifyDoubleRowMyLineupInfo = "notifyDoubleRowMyLineupInfo";
		public const string notifyDoubleRowTeamMateLineupInfo = "notifyDoubleRowTeamMateLineupInfo";
		public const string notifyDoubleRowBuyCardsInfo = "notifyDoubleRowBuyCardsInfo";
		public const string notifyDoubleRowSellCardsInfo = "notifyDoubleRowSellCardsInfo";
		public const string notifyDoubleRowOperationTeamMate = "notifyDoubleRowOperationTeamMate";
		public const string notifyDoubleRowGetRankListInfo = "notifyDoubleRowGetRankListInfo";
		public const string notifyDoubleRowCardInfo = "notifyDoubleRowCardInfo";
		public const string notifyReport = "notifyReport";
		public const string notifyEntryGame = "notifyEntryGame";
		public const string notifyClubSuggestionReback = "notifyClubSuggestionReback";
		public const string notifyClubSevenDay = "notifyClubSevenDay";
		public const string notifyCityPlayerInfo = "notifyCityPlayerInfo";
		public const string updateCityMatchRankInfo = "updateCityMatchRankInfo";
		public const string updateQualifyMatchRankInfo = "updateQualifyMatchRankInfo";
		public const string notifyOneOnOnePlayerInfo = "notifyOneOnOnePlayerInfo";
		/// <summary>
		/// The member name ends in PKInfo but the string ends in PkInfo, so text compared against
		/// the member name would miss this event; compare against the constant instead.
		/// </summary>
		public const string notifyOneOnOnePKInfo = "notifyOneOnOnePkInfo";
	}
}

namespace BRIVABEX.PomeloProtocols {
	/// <summary>
	/// Parallel route set for this namespace. Shared entries hold the same strings as the PRIVORA set,
	/// so a change to one should be mirrored in the other.
	/// </summary>
	public class connector  {
		/// <summary>
		/// Empty constructor, as in the PRIVORA connector; the constants are used without an
		/// instance.
		/// </summary>
		public connector () {}
		public class entryHandler {
			public const string entry = "connector.entryHandler.entry";
			public const string login = "connector.entryHandler.login";
			public const string signLogin = "connector.entryHandler.signLogin";
			public const string tryEntry = "connector.entryHandler.tryEntry";
			public const string getServerUser = "connector.entryHandler.getServerUser";
			public const string getServerUserInfo = "connector.entryHandler.getServerUserInfo";
			public const string signToken = "connector.entryHandler.signToken";
			public const string checkUPayLogin = "connector.entryHandler.checkUPayLogin";
			public const string check360Login = "connector.entryHandler.check360Login";
			public const string check360GuestLogin = "connector.entryHandler.check360GuestLogin";
			public const string checkWeChatLogin = "connector.entryHandler.checkWeChatLogin";
			public const string weChatNickName = "connector.entryHandler.weChatNickName";
			public const string checkTouTiaoLogin = "connector.entryHandler.checkTouTiaoLogin";
			/// <summary>
			/// The routes from checkSteamLogin through asaActivateOld are five found only in this
			/// set, placed between checkTouTiaoLogin and loginByPhoneNumberAndSmscode.
			/// </summary>
			public const string checkSteamLogin = "connector.entryHandler.checkSteamLogin";
			public const string checkQQLogin = "connector.entryHandler.checkQQLogin";
			public const string asaActivate = "connector.entryHandler.asaActivate";
			public const string asaRegister = "connector.entryHandler.asaRegister";
			public const string asaActivateOld = "connector.entryHandler.asaActivateOld";
			/// <summary>
			/// From here to userAgreement, the entries match PRIVORA's in name, value and order.
			/// </summary>
			public const string loginByPhoneNumberAndSmscode = "connector.entryHandler.loginByPhoneNumberAndSmscode";
			public const string visterLogin = "connector.entryHandler.visterLogin";
			public const string sendSmscode = "connector.entryHandler.sendSmscode";
			public const string resetPasswrod = "connector.entryHandler.resetPasswrod";
			public const string verifyToken = "connector.entryHandler.verifyToken";
			public const string checkWeChatToken = "connector.entryHandler.checkWeChatToken";
			public const string registerAccount = "connector.entryHandler.registerAccount";
			public const string loginByUsernameAndPassword = "connector.entryHandler.loginByUsernameAndPassword";
			public const string userAgreement = "connector.entryHandler.userAgreement";
			/// <summary>
			/// realNameCertify is the sixth route found only here, giving this set 28 entries
			/// against PRIVORA's 22.
			/// </summary>
			public const string realNameCertify = "connector.entryHandler.realNameCertify";
		}
	}

	/// <summary>
	/// Same gate route as the PRIVORA set. This namespace defines no push names.
	/// </summary>
	public class gate  {
		public gate () {}
		public class gateHandler {
			/// <summary>
			/// Same string as gate.gateHandler.queryEntry in the PRIVORA set, so the two constants
			/// compare equal.
			/// </summary>
			public const string queryEntry = "gate.gateHandler.queryEntry";
		}
	}
}
