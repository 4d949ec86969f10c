/*
 * Collects form fields for one web request to a fixed URL and turns them into a UnityWebRequest.
 * The HTTP method is POST unless one of the AsGet variants runs, because eWebApiType.Post is the
 * enum's zero value. Only POST sends the form, and it appends two server fields at build time; GET
 * sends just the URL. A separate busy flag with a counter tracks repeated acquire calls, and the
 * first acquire adds a marker field to the form.
 */
using UnityEngine.Networking;
using UnityEngine;
using System.Collections.Generic;
using App.Resources;

public class RequestBuilder
{
    private enum eWebApiType
    {
        Post,
        Get
    }
    /// <summary>
    /// Starts as Post, the enum's value 0, until a setter changes it.
    /// </summary>
    private eWebApiType _eType;
    private WWWForm m_wwwForm;
    private string _strUrl;
    private bool bPending = false;
    private int pendingCount = 0;

    /// <summary>
    /// 명시적으로 Get으로 설정
    /// </summary>
    public RequestBuilder AsGet()
    {
        _eType = eWebApiType.Get;
        return this;
    }

    public RequestBuilder AsGetRequest()
    {
        _eType = eWebApiType.Get;
        return this;
    }

    public RequestBuilder AddIntFields(string key, List<int> lstint)
    {
        // A null list logs the key and leaves the form unchanged; an empty list adds nothing.
        if ( lstint == null )
        {
            Debug.LogError(StringTable.GetString8189() + key);
            return this;
        }
        // Each value becomes its own field under the same key, so a list of 3 and 7 gives two
        // entries for key.
        foreach ( int iVal in lstint )
        {
            m_wwwForm.AddField(key, iVal);
        }
        return this;
    }

    public int PendingCount
    {
        get { return pendingCount; }
    }

    public bool IsBusy
    {
        get { return bPending; }
    }

    public void AcquireBusy()
    {
        // While already busy, extra acquires only bump pendingCount, so the marker field is added
        // once per busy period. Three calls give bPending true, pendingCount 2 and one marker
        // field.
        if ( bPending )
        {
            pendingCount++;
            return;
        }

        bPending = true;
        AddIntField(StringTable.GetString8190(), 1);
    }

    public void ReleaseBusy()
    {
        if ( !bPending )
        {
            return;
        }

        // Releasing does not remove the marker field from the form, so a later acquire adds a
        // second one.
        bPending = false;
        pendingCount = 0;
    }

    public RequestBuilder AddStringField(string key, string value)
    {
        m_wwwForm.AddField(key, value);
        return this;
    }

    public void AcquireBusyAlt()
    {
        if ( bPending )
        {
            pendingCount++;
            return;
        }
        bPending = true;
        AddIntField(StringTable.GetString8191(), 1);
    }

    public RequestBuilder AsGetMethod()
    {
        _eType = eWebApiType.Get;
        return this;
    }

    public UnityWebRequest BuildRequest()
    {
        // Each POST build calls AddNowPacket, so building twice from one builder appends the
        // server fields twice.
        switch (_eType)
        {
            case eWebApiType.Post:
                AddNowPacket();
                return UnityWebRequest.Post(_strUrl, m_wwwForm);
            case eWebApiType.Get:
                // GET ignores m_wwwForm entirely; fields added before a GET build are not sent.
                return UnityWebRequest.Get(_strUrl);
            default:
                // Reached only if _eType holds a value outside the two enum members.
                return null;
        }
    }

    public WWWForm Form
    {
        get { return m_wwwForm; }
    }

    public UnityWebRequest CreateRequest()
    {
        switch (_eType)
        {
            case eWebApiType.Post:
                AddNowPacket();
                return UnityWebRequest.Post(_strUrl, m_wwwForm);
            case eWebApiType.Get:
                return UnityWebRequest.Get(_strUrl);
            default:
                return null;
        }
    }

    public void ResetBusy()
    {
        if ( !bPending )
        {
            return;
        }

        bPending = false;
        pendingCount = 0;
    }

    public RequestBuilder( string url )
    {
        _strUrl = url;
        m_wwwForm = new WWWForm();
    }

    /// <summary>
    /// 명시적으로 Post로 설정
    /// </summary>
    public RequestBuilder AsPost()
    {
        _eType = eWebApiType.Post;
        return this;
    }

    public RequestBuilder AsPostRequest()
    {
        _eType = eWebApiType.Post;
        return this;
    }

    private void AddNowPacket()
    {
        // When ServerInfo is null the request goes out without these two fields.
        if ( TALRAREL.Data.Global_Data.ServerInfo != null )
        {
            m_wwwForm.AddField(StringTable.GetString8194(), TALRAREL.Data.Global_Data.ServerInfo.Tag);
            m_wwwForm.AddField(StringTable.GetString8195(), TALRAREL.Data.Global_Data.Key);
        }
    }

    public string Url
    {
        get { return _strUrl; }
    }

    public RequestBuilder AsPostMethod()
    {
        _eType = eWebApiType.Post;
        return this;
    }

    public RequestBuilder AddTextField(string key, string value)
    {
        m_wwwForm.AddField(key, value);
        return this;
    }

    public RequestBuilder AddIntField(string key, int value)
    {
        m_wwwForm.AddField(key, value);
        return this;
    }

    public void ClearBusy()
    {
        if ( !bPending )
        {
            return;
        }

        bPending = false;
        pendingCount = 0;
    }

    public UnityWebRequest ToWebRequest()
    {
        switch (_eType)
        {
            case eWebApiType.Post:
                AddNowPacket();
                return UnityWebRequest.Post(_strUrl, m_wwwForm);
            case eWebApiType.Get:
                return UnityWebRequest.Get(_strUrl);
            default:
                return null;
        }
    }

    public RequestBuilder AddNumberField( string key, int value )
    {
        m_wwwForm.AddField(key, value);
        return this;
    }
}
