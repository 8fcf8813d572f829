using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WWW2 : System.IDisposable
{
    protected UnityEngine.WWW _www = null;
    protected string _url = null;
    protected WWWForm _form = null;
    protected byte[] _postData = null;
    protected Hashtable _headers = null;

    protected static List<System.WeakReference> _instances = new List<System.WeakReference>();
    public static List<System.WeakReference> instances
    {
        get
        {
            return _instances;
        }
    }

    public WWW www
    {
        get
        {
            return _www;
        }
    }

    public AssetBundle assetBundle
    {
        get
        {
            if (null == _www)
            {
                return null;
            }
            return _www.assetBundle;
        }
    }

    public byte[] bytes
    {
        get
        {
            if (null == _www)
            {
                return null;
            }
            return _www.bytes;
        }
    }

    public string error
    {
        get
        {
            if (null == _www)
            {
                return null;
            }
            return _www.error;
        }
    }

    public bool isDone
    {
        get
        {
            if (null == _www)
            {
                return false;
            }
            return _www.isDone;
        }
    }

    public float progress
    {
        get
        {
            if (null == _www)
            {
                return 0;
            }
            return _www.progress;
        }
    }

    public Dictionary<string, string> responseHeaders
    {
        get
        {
            if (null == _www)
            {
                return null;
            }
            return _www.responseHeaders;
        }
    }

    public int size
    {
        get
        {
            if (null == _www)
            {
                return 0;
            }
            return _www.size;
        }
    }

    public string text
    {
        get
        {
            if (null == _www)
            {
                return null;
            }
            return _www.text;
        }
    }

    public Texture2D texture
    {
        get
        {
            if (null == _www)
            {
                return null;
            }
            return _www.texture;
        }
    }

#if UNITY_3_5 || UNITY_3_4
#else
    public float uploadProgress
    {
        get
        {
            if (null == _www)
            {
                return 0;
            }
            return _www.uploadProgress;
        }
    }
#endif

    public string url
    {
        get
        {
            return _url;
        }
    }

    public WWW2(string url)
    {
        _url = url;

        _instances.Add(new System.WeakReference(this));
    }

    public WWW2(string url, byte[] postData)
    {
        _url = url;
        _postData = postData;

        _instances.Add(new System.WeakReference(this));
    }

    public WWW2(string url, WWWForm form)
    {
        _url = url;
        _form = form;

        _instances.Add(new System.WeakReference(this));
    }

    public WWW2(string url, byte[] postData, Hashtable headers)
    {
        _url = url;
        _postData = postData;
        _headers = headers;

        _instances.Add(new System.WeakReference(this));
    }

    public void Dispose()
    {
        if (null != _www)
        {
            _www.Dispose();
        }

        foreach (System.WeakReference w in _instances)
        {
            if (w.Target == this)
            {
                _instances.Remove(w);
                break;
            }
        }
    }

    public void Begin()
    {
        if (null != _postData &&
            null != _headers)
        {
            _www = new WWW(_url, _postData, _headers);
        }
        else if (null != _postData) {
            _www = new WWW(_url, _postData);
        }
        else if (null != _form) {
            _www = new WWW(_url, _form);
        }
        else {
            _www = new WWW(_url);
        }
    }
}
