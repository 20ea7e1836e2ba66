// Stands in for the part of the main menu's scene script (not among the scripts) that opens the
// windows no other script opens, as the menu is entered: today's login bonus stamp card, then the
// mail box, then the mission card's reward when the card is complete. Each window's conditions
// become the server requests the window's code leaves to its host. The MainMenu scene carries it.
using System;
using UnityEngine;

public class MainMenuWindows : MonoBehaviour
{
	[SerializeField] GameObject m_WindowLoginBonusStampPrefab;
	[SerializeField] GameObject m_WindowMailPrefab;
	[SerializeField] GameObject m_WindowCardRewardPrefab;

	enum eStep { LOGIN_BONUS, MAIL, CARD, END }

	eStep m_Step = eStep.LOGIN_BONUS;
	Func<bool> m_Send;                 // a request waiting to go out
	Action m_OnReply;                  // what to do when the request under way completes
	WindowLoginBonusStamp m_Bonus;
	WindowMail m_Mail;
	WindowCardReward m_Card;
	bool m_Opened;                     // the current step's window has been opened

	void Awake()
	{
		if (MenuServerDataMan.GetComponent() == null) MenuServerDataMan.AddComponent();
	}

	void Start()
	{
		Send(MenuServerDataMan.eKind.RECEIVE_LOGIN_BONUS, 0, () =>
			Send(MenuServerDataMan.eKind.TRANSMIT_UPDATE_USER_MAIN, 0, () =>
			{
				LitJson.JsonData json = LitJson.JsonMapper.ToObject(MonoSingleton<NetworkUtility>.instance.GetData());
				MonoSingleton<UserData>.instance.SetNetBody(json["User"].ToJson());
				if (MenuServerDataMan.GetComponent().AnalyzeLoginBonusGetItem() > 0)
				{
					m_Bonus = Make<WindowLoginBonusStamp>(m_WindowLoginBonusStampPrefab);
					m_Bonus.Init(false);
				}
				else OpenMail();
			}));
	}

	void Update()
	{
		MenuServerDataMan data = MenuServerDataMan.GetComponent();
		if (m_Send != null)
		{
			if (m_Send()) m_Send = null;
			return;
		}
		if (m_OnReply != null)
		{
			if (!data.IsComplete()) return;
			data.ClearContinueFlag();
			Action next = m_OnReply;
			m_OnReply = null;
			next();
			return;
		}
		switch (m_Step)
		{
		case eStep.LOGIN_BONUS:
			if (m_Bonus == null) return;
			if (!m_Opened) { m_Opened = m_Bonus.Open(data.GetLoginBonusGetItemBonusID()[0]); return; }
			m_Bonus.UpdateInput();
			if (m_Bonus.GetConnectData().m_Condition == WindowLoginBonusStamp.eCondition.BACK_SCENE) { m_Bonus.Close(); OpenMail(); }
			break;
		case eStep.MAIL:
			if (m_Mail == null) return;
			if (!m_Opened) { m_Opened = m_Mail.Open(); return; }
			m_Mail.UpdateInput();
			WindowMail.ConnectData c = m_Mail.GetConnectData();
			switch (c.m_Condition)
			{
			case WindowMail.eCondition.READ_MAIL: Send(MenuServerDataMan.eKind.TRANSMIT_READ_MAIL, c.m_MailID, null); break;
			case WindowMail.eCondition.GET_MAIL: Send(MenuServerDataMan.eKind.TRANSMIT_GET_MAIL_ITEM, c.m_MailID, m_Mail.ChangeDispSelectTextual); break;
			case WindowMail.eCondition.DELETE_MAIL: Send(MenuServerDataMan.eKind.TRANSMIT_DELETE_MAIL, c.m_MailID, m_Mail.ChangeMailList); break;
			case WindowMail.eCondition.BACK_SCENE: m_Mail.Close(); OpenCard(); break;
			}
			break;
		case eStep.CARD:
			if (m_Card == null) return;
			if (!m_Opened) { m_Opened = m_Card.Open(); return; }
			m_Card.UpdateInput();
			if (m_Card.GetConnectData().m_Condition == WindowCardReward.eCondition.INPUT_BUTTON) m_Step = eStep.END;
			break;
		}
	}

	void OpenMail()
	{
		m_Step = eStep.MAIL;
		m_Opened = false;
		Send(MenuServerDataMan.eKind.RECEIVE_MAIL, 1, () => { m_Mail = Make<WindowMail>(m_WindowMailPrefab); m_Mail.Init(false); });
	}

	// A complete card whose reward is not yet taken: its reward, then the reward window.
	void OpenCard()
	{
		m_Step = eStep.CARD;
		m_Opened = false;
		Send(MenuServerDataMan.eKind.RECEIVE_HAVE_CARD, 0, () =>
		{
			int id = MenuServerDataMan.GetComponent().CheckEnableMissionCard(DateTime.Now);
			if (id <= 0) { m_Step = eStep.END; return; }
			Send(MenuServerDataMan.eKind.RECEIVE_PROGRESS_CARD, id, () =>
			{
				MenuServerDataMan.SelectMissionCardParam card = MenuServerDataMan.GetComponent().GetSelectMissionCardData();
				if (!card.m_IsComplete || card.m_IsFinish) { m_Step = eStep.END; return; }
				Send(MenuServerDataMan.eKind.TRANSMIT_GET_CARD_REWARD, id, () =>
					Send(MenuServerDataMan.eKind.RECEIVE_PROGRESS_CARD, id, () =>
					{
						m_Card = Make<WindowCardReward>(m_WindowCardRewardPrefab);
						m_Card.Init(false);
					}));
			});
		});
	}

	// The request goes out as soon as MenuServerDataMan takes it (it refuses while busy).
	void Send(MenuServerDataMan.eKind kind, int param, Action onReply)
	{
		m_Send = () => MenuServerDataMan.GetComponent().Request(kind, param, 0, 0f, string.Empty, null, false);
		m_OnReply = onReply ?? (Action)Done;
	}

	static void Done() { }

	static T Make<T>(GameObject prefab) where T : Component
	{
		return ((GameObject)Instantiate(prefab)).GetComponent<T>();
	}
}
