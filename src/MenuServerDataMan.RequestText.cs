/*
 * Sends a menu server request that takes string parameters, storing them on the first call so that
 * a retry can resend them. After the IsEnableRequest check, the kind picks either a file read or a
 * WwwRequest that carries only the first string. On success, the kind's init flag and the
 * communication state fields record the pending request.
 */
using UnityEngine;
using System;

/// <summary>
/// メニューのサーバーデータ用マネージャー.
/// </summary>
public partial class MenuServerDataMan : MonoBehaviour
{
    //=========================================================
    // public.
    //=========================================================
    /// <summary>
    /// リクエスト.
    /// </summary>
    /// <param name="kind">種別.</param>
    /// <param name="param0">パラメータ0.</param>
    /// <param name="param1">パラメータ1.</param>
    /// <param name="retry">再実行フラグ.</param>
    public bool Request(eKind kind, string param0, string param1 = "", bool retry = false)
    {
        // 初回のみ設定.
        if (!retry)
        {
            // On a retry these stored values are kept, so the arguments passed to a retry call are
            // ignored.
            m_Kind = kind;
            m_StringParam0 = param0;
            m_StringParam1 = param1;

            // Marks the string parameters as the ones stored and clears the int flag.
            m_RequestInt = false;
            m_RequestString = true;
        }

        // リクエスト可能かチェック.
        if (!IsEnableRequest(m_Kind)){ return false; }

        // Only the photo texture case sets this, and it is copied to m_CommunicationFile below.
        var isFile = false;
        switch (m_Kind)
        {
            case eKind.RECEIVE_TRIVIA_PHOTO_TEXTURE:
                isFile = true;
                string[] fileParam = new string[1] { m_StringParam0 };
                string uri = NetworkUtility.SP_PROW_RESOURCE_URL + fileParam[0];
                uri = NetworkUtility.SP_PROW_RESOURCE_URL + "Image/gacha_button_event_test.png";
                // The yyyyMMddHHmm stamp changes the query string once per minute.
                uri = uri + "?" + DateTime.Now.ToString("yyyyMMddHHmm");
                MonoSingleton<NetworkUtility>.instance.FileRead(uri);
                break;
            case eKind.TRANSMIT_UPDATE_WRESTLER_EDIT:
                string[] param2 = new string[1] { m_StringParam0 };
                MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0302, param2);
                break;

            case eKind.TRANSMIT_UPDATE_WRESTLER_EDIT_PARAM:
                string[] param3 = new string[1] { m_StringParam0 };
                MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID0304, param3);
                break;
                
            case eKind.TRANSMIT_CHECK_SERIAL_CODE:
                string[] param4 = new string[1] { m_StringParam0 };
                MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID1201, param4);
                break;

            case eKind.TRANSMIT_CHECK_SHARE_SERIAL_CODE:
                string[] param5 = new string[1] { m_StringParam0 };
                MonoSingleton<NetworkUtility>.instance.WwwRequest(NetworkUtility.eStub.ID1204, param5);
                break;

            // Kinds with no string request return false before any flag or state field is changed.
            default:
                Debug.LogError("Disable request[" + m_Kind + "] this param(string, string)");
                return false;
        }
        
        // 初期化が行われているかのフラグをON.
        m_InitFlag[(int)m_Kind] = true;

        // 状態更新.
        m_CommunicationFlag = true;
        // These fields are set only after a request has been sent, so a failed check leaves the
        // previous state in place.
        m_CommunicationKind = m_Kind;
        m_CommunicationFile = isFile;
        m_CommunicationContinueFlag = true;
        return true;
    }
}
