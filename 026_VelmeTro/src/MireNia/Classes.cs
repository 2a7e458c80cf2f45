namespace MireNia
{
	//
	// 사이트 이동 창 객체
	//
	public class CMireNiaWindow
	{
		//-------------------------------------------------------------
		// Fields

		public string	m_strWindowName;	// 새로운 윈도우의 이름
		/// <summary>
		/// Settings for a new browser window: name, help page, window chrome flags and
		/// position/size, each in percent or pixels.
		/// </summary>
		public string	m_strHelpURL;		// 새로운 윈도우 도움말 주소
		public bool		m_bUseProp;			// 새로운 윈도우 정보 사용 여부
		public bool		m_bToolbar;			// 새 윈도우 툴바
		public bool		m_bLocation;		// 새 윈도우 로케이션 경로
		public bool		m_bDirectories;		// 새 윈도우 링크 보유
		public bool		m_bStatus;			// 새 윈도우 상태바
		public bool		m_bScrollbars;		// 새 윈도우 스크롤바
		public bool		m_bMenubar;			// 새 윈도우 메뉴바
		public bool		m_bResizable;		// 새 윈도우 크기조절 가능 여부
		public int		m_nLeft;			// 새 윈도우 X 좌표
		public int		m_nTop;				// 새 윈도우 Y 좌표
		public int		m_nWidth;			// 새 윈도우 넓이
		public int		m_nHeight;			// 새 윈도우 높이
		public bool		m_bLeftPercent;		// 새 윈도우 X 좌표 기준이 퍼센트인지 픽셀인지
		public bool		m_bTopPercent;		// 새 윈도우 Y 좌표 기준이 퍼센트인지 픽셀인지
		public bool		m_bWidthPercent;	// 새 윈도우 넓이 기준이 퍼센트인지 픽셀인지
		public bool		m_bHeightPercent;	// 새 윈도우 높이 기준이 퍼센트인지 픽셀인지

		//-------------------------------------------------------------
		// Construction

		public CMireNiaWindow()
		{
			// Defaults to a window with all chrome shown, placed 5% from the left and top and
			// sized 90% by 90%.
			m_strWindowName					= "_blank";
			m_strHelpURL					= "about:blank";
			m_bUseProp						= false;
			m_bToolbar = m_bLocation = m_bDirectories = m_bStatus = m_bScrollbars = m_bMenubar = m_bResizable = true;
			m_nLeft = m_nTop				= 5;
			m_nWidth = m_nHeight			= 90;
			m_bLeftPercent = m_bTopPercent = m_bWidthPercent = m_bHeightPercent = true;
		}

		//-------------------------------------------------------------
		// Public member functions

		public bool SetData(string strXML)
		{
			System.Xml.XmlDocument	xmlDoc		= new System.Xml.XmlDocument();
			// Without a resolver, no external DTD or entity is fetched during parsing.
			xmlDoc.XmlResolver					= null;
			xmlDoc.LoadXml("<Data>" + strXML + "</Data>");

			System.Xml.XmlNode		xWindow		= xmlDoc.SelectSingleNode("/*/Window");
			System.Xml.XmlNode		xStyle		= xWindow.SelectSingleNode("Style");
			System.Xml.XmlNode		xLocation	= xWindow.SelectSingleNode("Location");

			// Every element and attribute read here is required: a missing one throws. Fields
			// assigned before the throw keep their new values.
			m_strWindowName		= xWindow.Attributes["Name"].InnerText;
			// A flag is true only for the text "1"; "true" or "yes" read as false.
			m_bUseProp			= (xWindow.Attributes["UseProp"].InnerText == "1");
			m_strHelpURL		= xWindow.Attributes["URL"].InnerText;
			m_bToolbar			= (xStyle.Attributes["Toolbar"].InnerText == "1");
			m_bLocation			= (xStyle.Attributes["Location"].InnerText == "1");
			m_bDirectories		= (xStyle.Attributes["Directories"].InnerText == "1");
			m_bStatus			= (xStyle.Attributes["Status"].InnerText == "1");
			m_bScrollbars		= (xStyle.Attributes["Scrollbars"].InnerText == "1");
			m_bMenubar			= (xStyle.Attributes["Menubar"].InnerText == "1");
			m_bResizable		= (xStyle.Attributes["Resizable"].InnerText == "1");
			// int.Parse uses the current culture and throws on non-integer or out-of-range text.
			m_nLeft				= int.Parse(xLocation.Attributes["Left"].InnerText);
			m_nTop				= int.Parse(xLocation.Attributes["Top"].InnerText);
			m_nWidth			= int.Parse(xLocation.Attributes["Width"].InnerText);
			m_nHeight			= int.Parse(xLocation.Attributes["Height"].InnerText);
			// A type of "0" means percent; any other value means pixels.
			m_bLeftPercent		= (xLocation.Attributes["LeftType"].InnerText == "0");
			m_bTopPercent		= (xLocation.Attributes["TopType"].InnerText == "0");
			m_bWidthPercent		= (xLocation.Attributes["WidthType"].InnerText == "0");
			m_bHeightPercent	= (xLocation.Attributes["HeightType"].InnerText == "0");

			// The only return is true; failures surface as exceptions.
			return true;
		}
	}//class CMireNiaWindow


	//
	// 검색 결과 객체
	//
	public class CMireNiaResult
	{
		// Fields
		public int		m_nRank;	// 검색 순서
		public string	m_strTitle;	// 웹 페이지 제목
		public string	m_strURL;	// 웹 페이지 주소
		public string	m_strSummary;// 주요 내용
		public string	m_strType;	// 파일 유형
		public string	m_strImage;	// 이미지 파일 주소
		public string	m_strFrame;	// 프레임 정보
		
		//-------------------------------------------------------------
		// Construction

		public CMireNiaResult()
		{
			// Strings start empty rather than null, so callers can use them without null checks.
			m_nRank		= 0;
			m_strTitle	= m_strURL = m_strSummary = m_strType = m_strImage = m_strFrame = "";
		}
	}//class CMireNiaResult
}//namespace MireNia
