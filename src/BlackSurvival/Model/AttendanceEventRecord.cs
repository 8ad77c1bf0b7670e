/*
 * One event's participation record as received. eventId is turned into EventID by a cast, and
 * IsExpired compares expireDtm with the device clock.
 */
using System;

namespace BlackSurvival.Model
{
    // 출석 이벤트 참여 기록
    public class AttendanceEventRecord
    {
        public enum EventID
        {
            NONE = 0,
            ATTENDANCE = 1,
            COMEBACK = 2,
            FIRST_INAPP = 3,
        }

        public int eventId;
        public bool rewarded;
        public bool isActivatedNow;
        public bool showEventView;
        public DateTime expireDtm;

        public EventID GetEventID()
        {
            // An id with no enum member still casts, giving an unnamed EventID value.
            return (EventID)eventId;
        }

        public bool IsExpired()
        {
            // Counts as expired from expireDtm itself on, judged against the device's local time.
            return expireDtm <= DateTime.Now;
        }

        public bool IsContainEventView()
        {
            return showEventView;
        }
    }
}
