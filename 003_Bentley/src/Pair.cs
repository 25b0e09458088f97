/// <summary>
/// Mutable value pair. The parser uses it to return a success flag together with the parsed
/// expression.
/// </summary>
public struct Pair<FirstType, SecondType> 
{
	public FirstType First
	{
		get { return m_first;  }
		set { m_first = value; }
	}

	public SecondType Second
	{
		get { return m_second;  }
		set { m_second = value; }
	}

	public Pair(FirstType firstValue, SecondType secondValue) 
	{ 
		m_first		 = firstValue; 
		m_second	 = secondValue; 
	} 

	private FirstType	m_first; 
	private SecondType	m_second; 
}
