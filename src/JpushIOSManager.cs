/*
 * Static entry points for push alias, tag and registration-id calls. Each public method calls its
 * matching underscored method inside a try block and logs only the exception message with
 * Debug.LogError, so no exception reaches the caller. None of the methods returns a value.
 */
using System;
using UnityEngine;

public class JpushIOSManager : MonoBehaviour
{
	/// <summary>
	/// The underscored methods have default private access and are reached only through the public
	/// wrappers below.
	/// </summary>
	static void _setAlias(string alias)
	{
	}

	static void _deleteAlias()
	{
	}

	static void _getAlias()
	{
	}

	static void _addTags(string tags)
	{
	}

	static void _setTags(string tags)
	{
	}

	static void _deleteTags(string tags)
	{
	}

	static void _checkTagBindState(string tag)
	{
	}

	static void _getAllTags()
	{
	}

	static void _cleanTags()
	{
	}

	static void _getRegistrationID()
	{
	}

	/// <summary>
	/// Catching every exception keeps push failures from breaking the caller, but the stack trace
	/// is not logged.
	/// </summary>
	public static void setAlias(string alias)
	{
		try
		{
			_setAlias(alias);
		}
		catch (System.Exception exception)
		{
			Debug.LogError(exception.Message);
		}
	}

	public static void deleteAlias()
	{
		try
		{
			_deleteAlias();
		}
		catch (System.Exception exception)
		{
			Debug.LogError(exception.Message);
		}
	}

	public static void getAlias()
	{
		try
		{
			_getAlias();
		}
		catch (System.Exception exception)
		{
			Debug.LogError(exception.Message);
		}
	}

	/// <summary>
	/// The tags string is passed through unchanged; its format is not checked here.
	/// </summary>
	public static void addTags(string tags)
	{
		try
		{
			_addTags(tags);
		}
		catch (System.Exception exception)
		{
			Debug.LogError(exception.Message);
		}
	}

	public static void setTags(string tags)
	{
		try
		{
			_setTags(tags);
		}
		catch (System.Exception exception)
		{
			Debug.LogError(exception.Message);
		}
	}

	public static void deleteTags(string tags)
	{
		try
		{
			_deleteTags(tags);
		}
		catch (System.Exception exception)
		{
			Debug.LogError(exception.Message);
		}
	}

	public static void checkTagBindState(string tag)
	{
		try
		{
			_checkTagBindState(tag);
		}
		catch (System.Exception exception)
		{
			Debug.LogError(exception.Message);
		}
	}

	public static void getAllTags()
	{
		try
		{
			_getAllTags();
		}
		catch (System.Exception exception)
		{
			Debug.LogError(exception.Message);
		}
	}

	public static void cleanTags()
	{
		try
		{
			_cleanTags();
		}
		catch (System.Exception exception)
		{
			Debug.LogError(exception.Message);
		}
	}

	public static void getRegistrationID()
	{
		try
		{
			_getRegistrationID();
		}
		catch (System.Exception exception)
		{
			Debug.LogError(exception.Message);
		}
	}
}
