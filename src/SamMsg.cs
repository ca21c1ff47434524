/*
 * Builds JSON command strings. Each helper puts cmd, userid and roomid into a Hashtable,
 * optionally adds a param value, and serializes the table with LitJson's JsonMapper. Vector
 * arguments are scaled by ftoisacle and truncated to integers, so receivers must divide by the
 * same factor.
 */
using LitJson;
using System.Collections;
using UnityEngine;

public static class SamMsg
{

    /// <summary>
    /// The shared scale for all vector helpers, so changing it changes every encoded vector; 100
    /// turns 1.234 into 123 and -1.239 into -123, because the int cast truncates toward zero.
    /// </summary>
    public static float ftoisacle = 100;
    public static string  setcmd(string cmd, int userid, int roomid)
    {
            // Hashtable does not keep insertion order, so the key order in the JSON text is not
            // fixed.
            Hashtable has = new Hashtable();
        
            has[ "cmd" ] = cmd;
            has[ "userid" ] = userid;
            has[ "roomid" ] = roomid;
        
            return  JsonMapper.ToJson( has );
    }

    public static string setcmd_withint( string cmd, int userid, int roomid, int param )
    {
        Hashtable has = new Hashtable();

        has[ "cmd" ] = cmd;
        has[ "userid" ] = userid;
        has[ "roomid" ] = roomid;
        has[ "param" ] = param;
        return  JsonMapper.ToJson( has );;
    }

    public static string setcmd_withfloat( string cmd, int userid, int roomid, float param )
    {
        Hashtable has = new Hashtable();

        has[ "cmd" ] = cmd;
        has[ "userid" ] = userid;
        has[ "roomid" ] = roomid;
        // The float is widened to double and sent unscaled, so it keeps its fractional part,
        // unlike the vector helpers.
        has[ "param" ] = (double)param;
        return  JsonMapper.ToJson( has );
    }

    public static string setcmd_withstring( string cmd, int userid, int roomid, string param )
    {
        Hashtable has = new Hashtable();

        has[ "cmd" ] = cmd;
        has[ "userid" ] = userid;
        has[ "roomid" ] = roomid;
        has[ "param" ] = param;

        return  JsonMapper.ToJson( has );
        
    }

    public static string setcmd_withv3( string cmd, int userid, int roomid, Vector3 param )
    {
        Hashtable has = new Hashtable();

        has[ "cmd" ] = cmd;
        has[ "userid" ] = userid;
        has[ "roomid" ] = roomid;
        ArrayList arr = new ArrayList();

        // Encoded as a three-element integer array [x, y, z] after scaling.
        arr.Add( (int)(param.x*ftoisacle) );
        arr.Add( (int)(param.y*ftoisacle) );
        arr.Add((int)(param.z * ftoisacle));
        has[ "param" ] = arr;
        return  JsonMapper.ToJson( has );
    }
    
    public static string setcmd_withv4( string cmd, int userid, int roomid, Vector4 param )
    {
        Hashtable has = new Hashtable();

        has[ "cmd" ] = cmd;
        has[ "userid" ] = userid;
        has[ "roomid" ] = roomid;
        ArrayList arr = new ArrayList();
        arr.Add( (int)(param.x*ftoisacle) );
        arr.Add( (int)(param.y*ftoisacle) );
        arr.Add( (int)(param.z*ftoisacle) );
        arr.Add( (int)(param.w*ftoisacle) );
        has[ "param" ] = arr;

        return  JsonMapper.ToJson( has );
    }

    public static string setcmd_withposition( string cmd, int userid, int roomid, Vector3 pos, Vector3 dir, Vector3 speed )
    {
        Hashtable has = new Hashtable();

        has[ "cmd" ] = cmd;
        has[ "userid" ] = userid;
        has[ "roomid" ] = roomid;
        // Nine integers in a fixed order: position x, y and z, then direction, then speed, each
        // scaled and truncated.
        ArrayList arr = new ArrayList();

        arr.Add( (int)(pos.x*ftoisacle) );
        arr.Add( (int)(pos.y*ftoisacle) );
        arr.Add((int)(pos.z * ftoisacle));

        arr.Add((int)(dir.x * ftoisacle));
        arr.Add((int)(dir.y * ftoisacle));
        arr.Add((int)(dir.z * ftoisacle));

        arr.Add((int)(speed.x*ftoisacle));
        arr.Add((int)(speed.y * ftoisacle));
        arr.Add((int)(speed.z * ftoisacle));

        has[ "param" ] = arr;
        return  JsonMapper.ToJson( has );
    }


}
