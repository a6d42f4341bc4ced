/*
 * Models the extended-resource kind of commodity. The constructor stamps com_type 3 on the base
 * commidity row. The commidity_res_treasure extension row is loaded lazily through the
 * InitCommidityEx callback the first time it is read. CommidityEx exposes that same row untyped,
 * so base-class code can get and set it without knowing its type.
 */
using DorlaTo.Model.Database;

namespace DorlaTo.Model.CommidityModel
{
    /// <summary>
    /// 特色资源（扩展资源），类型号为3，扩展表行为 commidity_res_treasure（首次读取时加载）
    /// </summary>
    public class ExcResourceModel : BookModel
    {
        /// <summary>
        /// Backing field, null until it is assigned or loaded by InitCommidityEx.
        /// </summary>
        private commidity_res_treasure _commidity_res_treasure;

        public ExcResourceModel()
        {
            commidity.com_type = 3;
        }

        public commidity_res_treasure commidity_res_treasure
        {
            get
            {
                // The load runs only while the field is null and a callback is set. If the
                // callback leaves the field null, the getter returns null and the next read tries
                // again.
                if (_commidity_res_treasure == null && this.InitCommidityEx != null)
                {
                    InitCommidityEx(this);
                }
                return _commidity_res_treasure;
            }
            set
            {
                _commidity_res_treasure = value;
            }
        }

        public override object CommidityEx
        {
            get { return commidity_res_treasure; }
            // Because of the as cast, a value of any other type stores null.
            set { commidity_res_treasure = value as commidity_res_treasure; }
        }

        public override object CreateCommidityEx()
        {
            return new commidity_res_treasure();
        }

        public override string SignString
        {
            get { return "treasures"; }
        }

        public override void Copy(commidity com, object comEx)
        {
            base.Copy(com, comEx);
            // comEx must be a commidity_res_treasure or the cast throws InvalidCastException. The
            // target row is reached through the getter, so it must already exist or be loadable.
            commidity_res_treasure.Copy((commidity_res_treasure)comEx);
        }

        public override BookModel Clone()
        {
            ExcResourceModel model = new ExcResourceModel();
            model.commidity = new commidity();
            // Fresh rows are created before Copy, so the clone gets its own objects instead of
            // sharing the source's rows.
            model.commidity_res_treasure = new commidity_res_treasure();
            model.Copy(this.commidity, this.CommidityEx);
            return model;
        }

        public override string source
        {
            get { return commidity_res_treasure.source; }
        }
    }
}
