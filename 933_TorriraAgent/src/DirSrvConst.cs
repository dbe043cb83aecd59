/// <summary>
/// Holds two nested enums of fixed numeric codes; the empty constructor does nothing.
/// </summary>
public class DirSrvConst 
{
	public DirSrvConst()
	{
	}

	public enum DirSrvKind
	{
		PROJECT_PRONTO = 1001,
		PROJECT_WEB,
		PROJECT_ACD,
		PROJECT_NUMBER_SERVER,
		PROJECT_CAPI,
		PROJECT_IVRMM
	}

	public enum DirSrvProntoType
	{
		PREDICTIVE = 1,
		NON_PREDICTIVE,
		PREVIEW,
		EXPERT,
		REMOTE_AGENT,
		IVR,
		BLEND,
		MONITORING,
		/// <summary>
		/// Values 9 and 10 are skipped, and the members after this count on from 11, so MANUAL is
		/// 15.
		/// </summary>
		OUTIVR_MM = 11,
		INIVR_MM,
		REMOTE_AGENT_OUTBOUND,
		HYBRID,
		MANUAL
	}
}
