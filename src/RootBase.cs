/*
 * Manages the UI frames under a scene's root object, along with the background texture, loading
 * indicator, screen fades and asynchronous scene changes. Frames are cached by FRAME_NAME in a
 * dictionary the first time AttachFrame finds or creates them, and the other frame methods work
 * only on that cache. Only one Main frame is active at a time and attaching another one leaves it.
 * Modal frames are stacked by raising their UIPanel depth above the highest active modal. An
 * asynchronous scene load waits, fades the screen out, and the fade's completion callback
 * activates the new scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 루트 객체는 각 씬에서 최상위 객체 (모든 UI의 부모)를 의미
public class RootBase : MonoBehaviour
{
    // 각 씬마다 관리할수 있는 프레임 딕셔너리.
    private Dictionary<FRAME_NAME, FrameBase> m_listFrame = new Dictionary<FRAME_NAME, FrameBase>();
    /// <summary>
    /// Only AttachFrame sets this, so it can still point at a main frame after DetachAllFrame
    /// clears the cache.
    /// </summary>
    private FrameBase m_ActiveMainFrame; // 현재 프레임
    // 메인프레임에서 사용되는 백그라운드 이미지
    private UITexture m_BackgroundTexture;
    /// <summary>
    /// Remembers the last loaded texture name, so repeating the same name does not call
    /// Resources.Load again.
    /// </summary>
    string m_TextureName = "";          // 현재 텍스쳐 이름
    // 로딩 오브젝트
    private GameObject m_Loading;

    // 자신의 객체 참조
    public static RootBase GetRoot
    {
        get
        {
            // Searches the scene on every access, and nothing is cached. Callers receive null,
            // after the error is logged, when no RootBase exists.
            RootBase root = FindObjectOfType(typeof(RootBase)) as RootBase;
            if (null == root)
            {
                Debug.LogError("하나 이상의 RootBase  객체가 있어야 합니다. ");
            }
            return root;
        }
    }

	void Awake () {
	}
    void Start()
    {
        
    }
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    /// <summary>
    /// Returns a cached frame, or an existing child named "Frame"+name, or an instance of the
    /// prefab "Prefabs/Frame"+name. A newly found frame gets OnInit once before it is cached.
    /// Returns null when the prefab or the FrameBase component is missing, or when the type is
    /// unknown.
    /// </summary>
    public FrameBase AttachFrame(FRAME_NAME frameName)
    {
        FrameBase frame = null;
        m_listFrame.TryGetValue(frameName, out frame);
        if (null == frame)
        {
            GameObject frameObj = null;
            string frameName_str = frameName.ToString();

            // 씬에 생성 되어 있는지 체크
            Transform trans = this.transform.Find("Frame" + frameName_str);
            if (null == trans)
            {
                frameObj = (GameObject.Instantiate(Resources.Load("Prefabs/Frame" + frameName_str))) as GameObject;
                if (null == frameObj)
                {
                    Debug.LogError("AttachFrame: No Prefabs !!!!" + frameName_str);
                    return null;
                }
                // Reads the prefab's position before reparenting and reuses it as the local
                // position, so the offset is kept relative to the root.
                Vector3 v3 = frameObj.transform.position;

                frameObj.transform.parent = this.transform;
                frameObj.transform.localScale = new Vector3(1, 1, 1);
                frameObj.transform.localPosition = v3;

                UIAnchor anchor = frameObj.GetComponent<UIAnchor>();
                if (null != anchor)
                {
                    // Points the anchor at the camera on the object named "2DCamera".
                    anchor.uiCamera = GameObject.Find("2DCamera").GetComponent<Camera>();
                }
            }
            else
            {
                frameObj = trans.gameObject;
            }
            frame = frameObj.GetComponent<FrameBase>();
            if (null == frame)
            {
                Debug.LogError("AttachFrame: No Component !!!!" + frameName_str);
                return null;
            }
            frame.OnInit(this);
            // The frame is cached before the type check, so it stays cached even when an unknown
            // type makes this call return null.
            m_listFrame.Add(frameName, frame);
        }
        if (FRAME_TYPE.Main == frame.GetType())
        {
            if (null != m_ActiveMainFrame)
            {
                // The previous main frame is left before it is replaced, which keeps only one main
                // frame active.
                m_ActiveMainFrame.OnLeave();
            }
            m_ActiveMainFrame = frame;
        }
        else if (FRAME_TYPE.Sub == frame.GetType())
        {
        }
        else if (FRAME_TYPE.Modal == frame.GetType())
        {
            UIPanel panel = frame.transform.GetComponent<UIPanel>();
            FrameBase topModal = GetMostTopModal();
            if (null != topModal)
            {
                // Stacks above the highest active modal. For example, a top modal at depth 15
                // gives the new one depth 25.
                panel.depth = topModal.transform.GetComponent<UIPanel>().depth + 10;
            }
            else
            {
                // With no active modal, the depth starts at 5.
                panel.depth = 5;
            }
        }
        else
        {
            Debug.LogError("AttachFrame: InvaildType !!!!" + frameName.ToString());
            return null;
        }

        // OnEnter runs only for a frame that is not already active, so attaching it again only
        // reorders or updates depth.
        if (!frame.IsActive())
        {
            frame.OnEnter();
        }
        return frame;
    }

    public FrameBase DetachFrame(FRAME_NAME frameName)
    {
        FrameBase frame = null;
        m_listFrame.TryGetValue(frameName, out frame);
        // Inactive or uncached frames are ignored and the method returns null.
        if (null != frame && frame.IsActive())
        {
            if (FRAME_TYPE.Main == frame.GetType())
            {
                // A main frame can only be replaced by attaching another main frame.
                Debug.LogError("DetachFrame: MainType Frame Cannot Detach, Must Use AttachFrame !!!!" + frameName.ToString());
                return null;
            }
            else
            {
                frame.OnLeave();
                return frame;
            }
        }
        return null;
    }

    public void DetachAllFrame()
    {
        foreach (KeyValuePair<FRAME_NAME, FrameBase> item in m_listFrame)
        {
            // Main frames are skipped and stay active, but the Clear below still removes them from
            // the cache. Later AttachFrame calls then find the existing children again and call
            // OnInit once more.
            if (item.Value.IsActive() && FRAME_TYPE.Main != item.Value.GetType())
            {
                Debug.Log("DetachAllFrame: " + item.Value.GetName());
                item.Value.OnLeave();
            }
        }
        m_listFrame.Clear();
    }

    // 패치 진행 중에 모달을 끈다. ( 탈 출 )
    public void DetachAllModalFrame()
    {
        foreach (KeyValuePair<FRAME_NAME, FrameBase> item in m_listFrame)
        {
            if (item.Value.IsActive() && FRAME_TYPE.Modal == item.Value.GetType())
            {
                // DetachFrame does not change the dictionary, so calling it while enumerating is
                // allowed.
                DetachFrame(item.Value.GetName());
                Debug.Log("DetachAllModalFrame: " + item.Value.GetName());
            }
        }
    }

    // 현재 프레임 얻기
    public FrameBase GetActiveMainFrame()
    {
        return m_ActiveMainFrame;
    }

    public FrameBase GetFrame(FRAME_NAME frameName)
    {
        FrameBase frame = null;
        m_listFrame.TryGetValue(frameName, out frame);
        return frame;
    }

    private int GetMostTopDepth()
    {
        // Checks every cached modal, active or not, and returns one more than the highest depth,
        // with a floor of 2. For example, depths 5 and 15 give 16.
        int mostTopDepth = 2;
        foreach (KeyValuePair<FRAME_NAME, FrameBase> item in m_listFrame)
        {
            if (FRAME_TYPE.Modal == item.Value.GetType())
            {
                UIPanel panel = item.Value.transform.GetComponent<UIPanel>();
                if (panel.depth >= mostTopDepth)
                {
                    mostTopDepth = panel.depth + 1;
                }
            }
        }
        return mostTopDepth;
    }

    public FrameBase GetMostTopModal()
    {
        FrameBase topModal = null;
        UIPanel topPanel = null;
        foreach (KeyValuePair<FRAME_NAME, FrameBase> item in m_listFrame)
        {
            // Only active modals count. When two have equal depth, the first one enumerated is
            // kept.
            if (FRAME_TYPE.Modal == item.Value.GetType() && item.Value.IsActive())
            {
                UIPanel panel = item.Value.transform.GetComponent<UIPanel>();
                if (null == topModal)
                {
                    topModal = item.Value;
                    topPanel = panel;   // topModal과 일맥상통
                }
                else
                {
                    if (panel.depth > topPanel.depth)
                    {
                        topModal = item.Value;
                        topPanel = panel;
                    }
                }
            }
        }
        return topModal;
    }

    public void SetBackground(string textureName)
    {
        // Looks up the "Background" child only until it has been found once. Without that child
        // the method does nothing.
        if (null == m_BackgroundTexture && null != transform.Find("Background"))
        {
            m_BackgroundTexture = transform.Find("Background").GetComponent<UITexture>();
        }
        if(null == m_BackgroundTexture)
        {
            return;
        }

        // An empty name hides the background but keeps m_TextureName. Showing the same name again
        // therefore reactivates it without reloading.
        if (textureName.Length == 0) // 없어야 할 경우.
        {
            m_BackgroundTexture.gameObject.SetActive(false);
        }
        else 
        {
            m_BackgroundTexture.gameObject.SetActive(true);
            if (m_TextureName != textureName)
            {
                m_TextureName = textureName;
                m_BackgroundTexture.mainTexture = Resources.Load(textureName) as Texture;
            }
            
        }
    }

    /// <summary>
    /// Empty hook that subclasses can override to react to dispatch events.
    /// </summary>
    public virtual void Notify(DISPATCH_TYPE type)
    {

    }

    /////////////////////////////////////////////////////////////////
    // 로딩 오브젝트 세팅 및 제어
    public void SetLoading(GameObject loading)
    {
        m_Loading = loading;
        // A newly set loading object always starts hidden.
        ShowLoading(false);
    }

	public void ShowLoading(bool flag)
    {
        if(null != m_Loading)
        {
            m_Loading.SetActive(flag);
        }
    }

    /////////////////////////////////////////////////////////////////
    // 얼럿창 호출
    public void ShowAlert(string title, string message, AlertButtonType buttonType, System.Action confirm = null, System.Action cancel = null)
    {
        // Relies on AttachFrame returning a FrameModalAlert for ModalAlert.
        FrameModalAlert alert = (FrameModalAlert)AttachFrame(FRAME_NAME.ModalAlert);
        alert.SetData(title, message, buttonType);
        alert.SetMethod(confirm, cancel);
    }

    /////////////////////////////////////////////////////////////////
    // 현재 씬의 화면 페이드 인,아웃(from iTween)
    public void FadeScreen(bool isFadeIn, float time = 0.5f, GameObject target = null, string callback = "")
    {
        // Fading in moves the camera fade amount to 0, which makes the screen clear. Fading out
        // moves it to 1, which covers the screen. The completion message is attached only when
        // both a target and a callback name are given.
        if(true == isFadeIn)
        {
            if (null != target && !callback.Equals(""))
            {
                iTween.CameraFadeTo( iTween.Hash
                (
                    "amount", 0,
                    "time", time,
                    "easeType", iTween.EaseType.easeOutCirc,
                    "onComplete", callback,
                    "onCompleteTarget", target
                ));
            }
            else
            {
                iTween.CameraFadeTo(iTween.Hash
                (
                    "amount", 0,
                    "time", time,
                    "easeType", iTween.EaseType.easeOutCirc
                ));
            }
        }
        else
        {
            if (null != target && !callback.Equals(""))
            {
                iTween.CameraFadeTo(iTween.Hash
                (
                    "amount", 1,
                    "time", time,
                    "easeType", iTween.EaseType.easeInCirc,
                    "onComplete", callback,
                    "onCompleteTarget", target
                ));
            }
            else
            {
                iTween.CameraFadeTo(iTween.Hash
                (
                    "amount", 1,
                    "time", time,
                    "easeType", iTween.EaseType.easeInCirc
                ));
            }
        }
    }

    // 비동기식 씬 로딩.
    public void AsyncLoadScene(string scene)
    {
        // Started by name so that StopCoroutine("DelayAsyncLoadScene") can stop it.
        StartCoroutine("DelayAsyncLoadScene", scene);
    }

    // 비동기식 씬 로딩 완료 콜백.
    public void AsyncLoadSceneComplete()
    {
        // Invoked by name as the fade-out completion message. It lets the held scene activate and
        // then clears the shared operation reference.
        RootData.instance.m_AsyncOperation.allowSceneActivation = true;
        RootData.instance.m_AsyncOperation = null;
    }

    // 비동기식 씬 로딩 적용 부분.
    IEnumerator DelayAsyncLoadScene(string scene)
    {
        RootData.instance.m_AsyncOperation = Application.LoadLevelAsync(scene);
        // With activation disabled, Unity holds progress at 0.9 and isDone stays false until
        // AsyncLoadSceneComplete allows activation.
        RootData.instance.m_AsyncOperation.allowSceneActivation = false;
        while (!RootData.instance.m_AsyncOperation.isDone)
        {
            if(RootData.instance.m_AsyncOperation.progress >= 0.9f)
            {
                // Once loading reaches 0.9, starts a one-second fade out whose completion
                // activates the scene. The coroutine then stops itself so the fade is requested
                // only once.
                FadeScreen(false, 1.0f, gameObject, "AsyncLoadSceneComplete");
                StopCoroutine("DelayAsyncLoadScene");
            }
            yield return true;
        }
    }
}
