using UnityEngine;

/// <summary>
/// 동적 폰트 출력 방식의 툴팁
/// </summary>

public class DFTooltip : MonoBehaviour {
    public UILabel m_Label;
    public UISprite m_Background;

	void Start () {
        // The widgets are cached once. Children added later are not faded.
        m_Widgets = this.GetComponentsInChildren<UIWidget>();
        // Hidden until the first Show.
        SetAlpha(0);
   	}

	void Update () {
        // The tooltip stays fully visible for m_TimeShow, then fades over m_TimeFadeout.
        if(m_remainShow > 0)
        {
            m_remainShow -= Time.deltaTime;
        }
        //Show가 다 됐다면 Fade 진행
        else if(m_remainFadeout>0)
        {
            m_remainFadeout -= Time.deltaTime;
            // The alpha is the remaining fraction of the fade, e.g. 0.75 of 1.5 seconds gives 0.5.
            SetAlpha(m_remainFadeout/ m_TimeFadeout);
        }
	}

    UIWidget[] m_Widgets;
    private void SetAlpha(float val)
    {
        // The last fade frame can take the remaining time below zero.
        if (val < 0)
            val = 0;

        for(int i=0;i<m_Widgets.Length;++i)
        {
            UIWidget widget = m_Widgets[i];
            Color col = widget.color;
            col.a = val;
            widget.color = col;
        }
    }

    //m_TimeShow : 툴팁 출력 시간
    //m_TimeFadeout : fadeout 하는 시간
    public float m_TimeShow = 1.5f;
    public float m_TimeFadeout = 1.5f;
    
    float m_remainShow;
    float m_remainFadeout;
    /// <summary>
    /// 설정된 시간 동안 툴팁을 보여줍니다.
    /// </summary>
    public void Show(string textTooltip)
    {
        // Calling this again restarts both the timers and the full opacity.
        m_remainShow = m_TimeShow;
        m_remainFadeout = m_TimeFadeout;

        if(m_Label)
        {
            m_Label.text = textTooltip;
        }

        if(m_Background)
        {
        }

        SetAlpha(1);
    }

    public void Hide()
    {
        // Stops the timers and makes the tooltip fully transparent; before Start, Start hides it.
        m_remainShow = 0;
        m_remainFadeout = 0;
        if (m_Widgets != null)
            SetAlpha(0);
    }
}//DFTooltip
