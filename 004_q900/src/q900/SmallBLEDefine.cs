/*
 * Declares six enumerations; each member's value is its zero-based position in declaration order.
 */
namespace q900
{
	public enum ESPECBW  { K48, K24, K12, K6, K3, K1_5 };
	public enum EMODE  { USB, LSB, CWR, CWL, AM, WFM, NFM, DIGI, PKT };
	public enum ENRNB { NONE, NR, NB };
	public enum EChannel { VFO_A, VFO_B };
	public enum ESPO_TYPE { S, PO };
	public enum ESAA_TYPE { SWR, ALC, AUD };
}
