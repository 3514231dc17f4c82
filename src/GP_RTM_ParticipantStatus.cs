/*
 * Seven participant statuses numbered zero to six, with not-invited-yet as the default.
 */
using UnityEngine;

public enum GP_RTM_ParticipantStatus  {

	STATUS_NOT_INVITED_YET = 0,
	STATUS_INVITED = 1,
	STATUS_JOINED = 2,
	STATUS_DECLINED = 3,
	STATUS_LEFT = 4,
	STATUS_FINISHED = 5,
	STATUS_UNRESPONSIVE = 6
}
