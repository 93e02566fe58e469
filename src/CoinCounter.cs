/*
 * Animates a coin tally on two labels: after an initial delay, one coin per tick moves from the
 * to-add count into the total. OnEnable repeats Start's setup, so re-enabling the object restarts
 * both timers and redraws the labels.
 */
using UnityEngine;

public class CoinCounter : MonoBehaviour 
{

    private UILabel m_kLabel;

    public int m_iCoinTotal;
    public int m_iCoinToAdd;

    public UILabel m_kCoinsToAdd;

    public float m_fMinusTick;
    private float m_fTickTimer;
    public float m_fDelay;
    private float m_fDelayTimer;
	// Use this for initialization
	void Start ()
    {
        m_fDelayTimer = m_fDelay;
        m_fTickTimer = m_fMinusTick;
        m_kLabel = GetComponent<UILabel>();
        m_kLabel.text = m_iCoinTotal.ToString();
        m_kCoinsToAdd.text = m_iCoinToAdd.ToString();
	}

    void OnEnable()
    {
        m_fDelayTimer = m_fDelay;
        m_fTickTimer = m_fMinusTick;
        m_kLabel = GetComponent<UILabel>();
        m_kLabel.text = m_iCoinTotal.ToString();
        m_kCoinsToAdd.text = m_iCoinToAdd.ToString();
    }
	
	// Update is called once per frame
	void Update ()
    {
	 // Example: delay 1 s and tick 0.1 s give about 1 s of waiting, then roughly one coin per 0.1
	 // s, since the tick timer counts down fully before the first transfer; each transfer frame
	 // only resets the timer.
	 if(m_fDelayTimer > 0)
        m_fDelayTimer-=Time.deltaTime;
     else if(m_fTickTimer <= 0)
        {
            if (m_iCoinToAdd > 0)
            {
                m_iCoinTotal++;
                m_iCoinToAdd--;
                m_kCoinsToAdd.text = m_iCoinToAdd.ToString();
            }

            else
                m_kCoinsToAdd.text = "0";

            m_kLabel.text = m_iCoinTotal.ToString();

            m_fTickTimer = m_fMinusTick;
        }

     else
            m_fTickTimer -= Time.deltaTime;
          

            
	}
}
