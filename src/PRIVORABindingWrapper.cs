/*
 * Declares server requests for account binding info, identity-binding state, real-name
 * certification, phone binding or change, username binding and SMS codes. Each class is a
 * PRIVORASyncToMemoryObject whose constructor sets its route and whose fields are tagged
 * PRIVORAAsyncRequest or PRIVORAAsyncResponse. A caller fills the request fields, runs the sync()
 * coroutine, checks hasServerError and then calls syncToMemory, as PRIVORASetBoard does. The
 * overrides copy a response value into DFCGM.current.PRIVORAPlayerClub only when it differs from
 * its field initializer, so a value still at that initializer never overwrites the club's data.
 */
using LitJson;
using UnityEngine;


public class PRIVORAGetAccountDevBindInfo : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public string cuid;
	[PRIVORAAsyncResponse]
	public int isBindUsername = -99;
	[PRIVORAAsyncResponse]
	public int isBindPhone = -99;
	[PRIVORAAsyncResponse]
	public string phoneNumber = string.Empty;

	public PRIVORAGetAccountDevBindInfo()
	{
		route = "game.bindAccountDevInfoHendler.getAccountDevBindInfo";
	}
	public override void syncToMemory()
	{
		base.syncToMemory();
		// An empty phoneNumber leaves the club's stored number as it was.
		if (phoneNumber != string.Empty) {
			DFCGM.current.PRIVORAPlayerClub.phoneNumber = this.phoneNumber;
		}
	}
}

public class PRIVORAGetBindingIdentityStateWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncResponse]
	public int isOpneBindIdentity = -99;
	[PRIVORAAsyncResponse]
	public int isBindIdentity = -99;

	public PRIVORAGetBindingIdentityStateWrapper()
	{
		route = "game.playerHandler.getBindingIdentityState";
	}
	public override void syncToMemory()
	{
		base.syncToMemory();
		// Only isOpneBindIdentity is copied to the club; isBindIdentity stays on this object.
		if (isOpneBindIdentity!= -99) {
			DFCGM.current.PRIVORAPlayerClub.isOpneBindIdentity = this.isOpneBindIdentity;
		}
	}
}
public class PRIVORARealNameCertifyWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public string idCard;
	[PRIVORAAsyncRequest]
	public string realName;
	[PRIVORAAsyncResponse]
	public int isWait;

	public PRIVORARealNameCertifyWrapper()
	{
		route = "game.playerHandler.realNameCertify";
	}
	/// <summary>
	/// The empty override never calls base.syncToMemory, so isWait is only readable from this
	/// object.
	/// </summary>
	public override void syncToMemory()
	{
	}
}


/// <summary>
/// Shares its three request fields with PRIVORAPhoneBinding and PRIVORAChangeBinding2Wrapper; the
/// three classes differ only in route.
/// </summary>
public class PRIVORAChangeBinding1Wrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public string phoneNumber;
	[PRIVORAAsyncRequest]
	public string cuid;
	[PRIVORAAsyncRequest]
	public string smscode;

	public PRIVORAChangeBinding1Wrapper()
	{
		route = "game.bindAccountDevInfoHendler.verifyPhoneNumber";
	}
}

public class PRIVORAPhoneBinding : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public string phoneNumber;
	[PRIVORAAsyncRequest]
	public string cuid;
	[PRIVORAAsyncRequest]
	public string smscode;

	public PRIVORAPhoneBinding()
	{
		route = "game.bindAccountDevInfoHendler.bindPhoneNumber";
	}
}
public class PRIVORAChangeBinding2Wrapper : PRIVORASyncToMemoryObject
{
	
	[PRIVORAAsyncRequest]
	public string phoneNumber;
	[PRIVORAAsyncRequest]
	public string cuid;
	[PRIVORAAsyncRequest]
	public string smscode;

	public PRIVORAChangeBinding2Wrapper()
	{
		route = "game.bindAccountDevInfoHendler.changeBindPhoneNumber";
	}
}
public class PRIVORABindUsernameAndPassword : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public string username;
	[PRIVORAAsyncRequest]
	public string cuid;
	[PRIVORAAsyncRequest]
	public string password;
	
	public PRIVORABindUsernameAndPassword()
	{
		route = "game.bindAccountDevInfoHendler.bindUsernameAndPassword";
	}
}

public class PRIVORASendVerificationCodeWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public string cuid;
	[PRIVORAAsyncRequest]
	public string phoneNumber;

	[PRIVORAAsyncResponse]
	public string smscode = string.Empty;

	public PRIVORASendVerificationCodeWrapper()
	{
		route = "game.bindAccountDevInfoHendler.sendSmscode";
	}
	public override void syncToMemory()
	{
		base.syncToMemory();
		// The same empty-string guard as phoneNumber: the club's smscode changes only when this
		// field is non-empty.
		if (smscode != string.Empty) {
			DFCGM.current.PRIVORAPlayerClub.smscode = this.smscode;
		}
	}
}
