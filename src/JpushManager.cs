/*
 * A lazily created singleton that persists across scenes and holds push notification state.
 * JpushCallBack takes a message of the form code$value, maps the leading number to
 * JPushResultCode, and acts on two codes: an empty alias leads to setAlias with the player club
 * id, and a registration id is stored for registrationID() to return. Other codes are only logged.
 */
using System;
using UnityEngine;
using static JpushIOSManager;

public class JpushManager : MonoBehaviour
{
    /// <summary>
    /// The numbers must match the first field of callback messages.
    /// </summary>
    public enum JPushResultCode
    {
        None = 0,
        GetAlias = 1,
        DeleteAlias = 2,
        SetAlias = 3,
        AddTags = 4,
        SetTags = 5,
        DeleteTags = 6,
        CheckTagBindState = 7,
        GetAllTags = 8,
        CleanTags = 9,
        GetRegistrationID = 10,
    }

    private static JpushManager current_;
	/// <summary>
	/// Stays empty until a GetRegistrationID callback arrives.
	/// </summary>
	private string registrationID_ = "";
	private const string OBJ_NAME = "_JpushManager";

	public static JpushManager current
	{
		get
		{
			if (!current_)
			{
				GameObject managerObject = GameObject.Find(OBJ_NAME);
				if (!managerObject)
				{
					managerObject = new GameObject(OBJ_NAME);
					managerObject.hideFlags = HideFlags.HideAndDontSave;
					DontDestroyOnLoad(managerObject);
				}
				current_ = managerObject.AddComponent<JpushManager>();
			}
			return current_;
		}
	}

    public void setAlias(string alias)
    {
		
    }

    public void deleteAlias()
    {
		
    }

    public void getAlias()
    {
		
    }

    public void addTags(string tags)
    {
		
    }

    public void setTags(string tags)
    {
		
    }

    public void deleteTags(string tags)
    {
		
    }

    public void checkTagBindState(string tag)
    {
		
    }

    public void getAllTags()
    {
		
    }

    public void cleanTags()
    {
		
    }

	public void getRegistrationID()
	{

	}

	void JpushCallBack(string msg)
	{
		Debug.Log("JpushCallBack msg:" + msg);
		// For example, "10$abc" splits to ["10","abc"], giving GetRegistrationID and storing
		// "abc"; "1$" splits to ["1",""], an empty alias.
		string[] resultArray = msg.Split('$');
		JPushResultCode jpushResultCode = JPushResultCode.None;
		// A non-numeric first field makes Convert.ToInt32 throw; a number outside the enum still
		// casts and falls to default.
		jpushResultCode = (JPushResultCode)System.Convert.ToInt32(resultArray[0]);
		Debug.Log("JpushCallBack code:" + jpushResultCode);
		switch (jpushResultCode)
		{
			case JPushResultCode.GetAlias:
				// Guards messages with no '$', which split into a single element.
				if (resultArray.Length >= 2)
				{
					string Alias = resultArray[1];
					Debug.Log("alias===" + Alias);
					if (Alias == string.Empty)
					{
						// Calls this class's own instance setAlias, which hides the
						// JpushIOSManager method of the same name imported by using static.
						setAlias(DFCGM.current.PRIVORAPlayerClub.id.ToString());
					}
				}
				break;
			case JPushResultCode.GetRegistrationID:
				if (resultArray.Length >= 2)
				{
					registrationID_ = resultArray[1];
					Debug.Log("registrationID_===" + registrationID_);
				}
				break;
			case JPushResultCode.DeleteAlias:
				break;
			case JPushResultCode.SetAlias:
				break;
			case JPushResultCode.AddTags:
				break;
			case JPushResultCode.SetTags:
				break;
			case JPushResultCode.DeleteTags:
				break;
			case JPushResultCode.CheckTagBindState:
				break;
			case JPushResultCode.GetAllTags:
				break;
			case JPushResultCode.CleanTags:
				break;
			default:
				break;
		}
	}

	public string registrationID()
    {
		return registrationID_;
    }
}
