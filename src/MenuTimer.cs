/*
 * Counts down m_fLength seconds from each enable and shows the time with one decimal. At or below
 * zero it calls LaunchMenu, shows m_oMenuToActivate and deactivates its own object, so the next
 * enable starts a fresh count.
 */
using UnityEngine;

public class MenuTimer : MonoBehaviour {
	
	public float m_fLength;
	public float m_fTimer;
	public GameObject m_oMenuToActivate;
	public GameControll m_kGameControl;
	
	public UILabel label;
	
	public void OnEnable()
	{
		
		m_fTimer = m_fLength;
		label.text = m_fTimer.ToString("F1");
		
	}
	
	public void Update()
	{
		
		if( m_fTimer <= 0 )
		{
			
			m_kGameControl.LaunchMenu();
			m_oMenuToActivate.SetActive(true);
			this.gameObject.SetActive(false);
			
		}
		else
		{
			
			m_fTimer -= Time.deltaTime;
			label.text = m_fTimer.ToString("F1");
			
		}
		
		
	}
	
}
