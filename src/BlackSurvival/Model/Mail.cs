using System;

namespace BlackSurvival.Model
{
    // 우편함의 우편: 제목과 내용, 첨부 재화(goods), 읽음/수령 여부
    public class Mail
    {
        public long mailNum;
        public string title;
        public string message;
        public Goods goods;
        public bool read;
        public bool received;
        public DateTime expireDtm;
    }
}
