/*
 * Entity classes that hold one row of the exercise or teach_object entity set as change-tracked
 * objects for the Entity Framework object context. Each setter wraps its store in
 * ReportPropertyChanging and ReportPropertyChanged, so a tracking context sees both the old and
 * the new value. Each setter also passes the value through StructuralObject.SetValidValue, which
 * enforces the nullability declared in that member's EdmScalarProperty attribute. The static
 * Create methods build a detached instance with every non-nullable reference member set. That
 * instance can then be added through the context's matching ObjectSet or its AddTo method.
 */
namespace DorlaTo.Model.Database
{
    #region [Entity]

    /// <summary>
    /// Maps to the conceptual type exercise in DorlaTo.Common.DBHelper. DataContract with
    /// IsReference=true makes the data contract serializer keep object identity, so an entity
    /// reached twice in one graph is written once and referenced after that.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DorlaTo.Common.DBHelper", Name="exercise")]
    public class exercise : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Creates a new exercise object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        public static exercise Createexercise(global::System.String id)
        {
            // The model requires only id, so the factory sets just the key and every other member
            // stays null until assigned. Because the assignment goes through the setter, a null id
            // throws here rather than later at save time.
            exercise exercise = new exercise();
            exercise.id = id;
            return exercise;
        }

        /// <summary>
        /// Backing field for the entity key. It starts null, so an instance made with new rather
        /// than Createexercise has no key until id is assigned.
        /// </summary>
        private global::System.String _id;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String id
        {
            get { return _id; }
            set
            {
                // Unlike the other setters, the key setter raises its notifications only when the
                // value really differs, so assigning the same id again to a tracked entity does
                // nothing instead of being reported as a key change.
                if (_id != value)
                {
                    this.ReportPropertyChanging("id");
                    // The false argument marks the key non-nullable, so a null value makes
                    // SetValidValue throw. That happens after ReportPropertyChanging has already
                    // fired but before the field or ReportPropertyChanged is reached.
                    _id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("id");
                }
            }
        }

        private global::System.String _book_id;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String book_id
        {
            get { return _book_id; }
            set
            {
                // The optional members report a change on every assignment, even when the new
                // value equals the stored one, because they have no equality guard like id has.
                this.ReportPropertyChanging("book_id");
                // Passing true lets null through unchanged, so clearing book_id by assigning null
                // is allowed.
                _book_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("book_id");
            }
        }

        /// <summary>
        /// Only this property reads or writes the field, so renaming the field needs no change
        /// anywhere else; the model sees only the property name.
        /// </summary>
        private global::System.String _chapterId_;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String chapterId
        {
            get { return _chapterId_; }
            set
            {
                // The change notification uses the property name "chapterId";
                // the tracked member name must match the model's property name, or setting this
                // value fails or is not tracked.
                this.ReportPropertyChanging("chapterId");
                _chapterId_ = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("chapterId");
            }
        }

        private global::System.String _user_id;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String user_id
        {
            get { return _user_id; }
            set
            {
                this.ReportPropertyChanging("user_id");
                _user_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("user_id");
            }
        }

        private global::System.String _result;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String result
        {
            get { return _result; }
            set
            {
                this.ReportPropertyChanging("result");
                _result = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("result");
            }
        }

        /// <summary>
        /// Counts are held as nullable Int64, so a missing count is null rather than zero. Callers
        /// must check HasValue before doing arithmetic with error_topics, total_topics or
        /// correctRate.
        /// </summary>
        private global::System.Nullable<global::System.Int64> _total_topics;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> total_topics
        {
            get { return _total_topics; }
            set
            {
                this.ReportPropertyChanging("total_topics");
                // The Nullable<Int64> overload of SetValidValue takes no nullability flag and
                // returns the value as given, including null, so no range or sign check happens
                // here.
                _total_topics = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("total_topics");
            }
        }

        private global::System.Nullable<global::System.Int64> _error_topics;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> error_topics
        {
            get { return _error_topics; }
            set
            {
                this.ReportPropertyChanging("error_topics");
                _error_topics = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("error_topics");
            }
        }

        private global::System.Nullable<global::System.Int64> _correctRate_;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> correctRate
        {
            get { return _correctRate_; }
            set
            {
                // As with chapterId, the notification name "correctRate" is the
                // property name and has to agree with the model.
                this.ReportPropertyChanging("correctRate");
                _correctRate_ = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("correctRate");
            }
        }

        /// <summary>
        /// saved_time is a plain nullable string, not a date type. No format is checked, and
        /// whatever text is assigned is stored as is.
        /// </summary>
        private global::System.String _saved_time;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String saved_time
        {
            get { return _saved_time; }
            set
            {
                this.ReportPropertyChanging("saved_time");
                _saved_time = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("saved_time");
            }
        }

    }
    
    /// <summary>
    /// Maps to the conceptual type teach_object and serializes like exercise, with object
    /// references kept.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DorlaTo.Common.DBHelper", Name="teach_object")]
    public class teach_object : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Creates a new teach_object object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="order_num">Initial value of the order_num property.</param>
        /// <param name="name">Initial value of the name property.</param>
        /// <param name="type">Initial value of the type property.</param>
        /// <param name="x">Initial value of the x property.</param>
        /// <param name="y">Initial value of the y property.</param>
        /// <param name="width">Initial value of the width property.</param>
        /// <param name="height">Initial value of the height property.</param>
        /// <param name="render_flag">Initial value of the render_flag property.</param>
        /// <param name="resource_id">Initial value of the resource_id property.</param>
        public static teach_object Createteach_object(global::System.String id, global::System.Int64 order_num, global::System.String name, global::System.String type, global::System.Int64 x, global::System.Int64 y, global::System.Int64 width, global::System.Int64 height, global::System.Int64 render_flag, global::System.String resource_id)
        {
            // Each parameter matches a member that the model marks non-nullable. angle,
            // resource_zoom_type and page_id are not parameters and start null. The assignments
            // run in order, so a null name, for example, throws before type, the position and size
            // members, render_flag and resource_id are set, and no object is returned.
            teach_object teach_object = new teach_object();
            teach_object.id = id;
            teach_object.order_num = order_num;
            teach_object.name = name;
            teach_object.type = type;
            teach_object.x = x;
            teach_object.y = y;
            teach_object.width = width;
            teach_object.height = height;
            teach_object.render_flag = render_flag;
            teach_object.resource_id = resource_id;
            return teach_object;
        }

        /// <summary>
        /// Backing field for the key. It behaves the same as exercise's id: it must be non-null,
        /// and only a different value is reported.
        /// </summary>
        private global::System.String _id;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String id
        {
            get { return _id; }
            set
            {
                // This is the same equality guard as exercise.id, so re-assigning an unchanged key
                // raises no notifications.
                if (_id != value)
                {
                    this.ReportPropertyChanging("id");
                    _id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("id");
                }
            }
        }

        /// <summary>
        /// Int64 members default to 0 on an instance made with new. Their SetValidValue overload
        /// never rejects a value, so an instance built without the factory still passes with zeros.
        /// </summary>
        private global::System.Int64 _order_num;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 order_num
        {
            get { return _order_num; }
            set
            {
                this.ReportPropertyChanging("order_num");
                _order_num = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("order_num");
            }
        }

        /// <summary>
        /// name, type and resource_id are the non-nullable strings of this entity. Each one throws
        /// on null, both in the factory and on any later assignment.
        /// </summary>
        private global::System.String _name;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String name
        {
            get { return _name; }
            set
            {
                this.ReportPropertyChanging("name");
                // Only null is rejected here; the check does not look at the string's content or
                // length.
                _name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("name");
            }
        }

        private global::System.String _type;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String type
        {
            get { return _type; }
            set
            {
                this.ReportPropertyChanging("type");
                _type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("type");
            }
        }

        /// <summary>
        /// x, y, width and height are stored with no range check, so negative or zero values are
        /// kept exactly as given.
        /// </summary>
        private global::System.Int64 _x;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 x
        {
            get { return _x; }
            set
            {
                this.ReportPropertyChanging("x");
                _x = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("x");
            }
        }

        private global::System.Int64 _y;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 y
        {
            get { return _y; }
            set
            {
                this.ReportPropertyChanging("y");
                _y = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("y");
            }
        }

        private global::System.Int64 _width;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 width
        {
            get { return _width; }
            set
            {
                this.ReportPropertyChanging("width");
                _width = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("width");
            }
        }

        private global::System.Int64 _height;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 height
        {
            get { return _height; }
            set
            {
                this.ReportPropertyChanging("height");
                _height = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("height");
            }
        }

        /// <summary>
        /// angle is the only nullable member among the geometry values, so null means no angle is
        /// stored, which is different from an angle of 0.
        /// </summary>
        private global::System.Nullable<global::System.Int64> _angle;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> angle
        {
            get { return _angle; }
            set
            {
                this.ReportPropertyChanging("angle");
                _angle = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("angle");
            }
        }

        /// <summary>
        /// render_flag is required and is stored as any Int64 without any check on its value.
        /// </summary>
        private global::System.Int64 _render_flag;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 render_flag
        {
            get { return _render_flag; }
            set
            {
                this.ReportPropertyChanging("render_flag");
                _render_flag = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("render_flag");
            }
        }

        /// <summary>
        /// resource_id is required, while page_id is optional, so a teach_object can exist without
        /// a page but never pass a null resource_id through this property.
        /// </summary>
        private global::System.String _resource_id;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String resource_id
        {
            get { return _resource_id; }
            set
            {
                this.ReportPropertyChanging("resource_id");
                // A null resource_id throws from SetValidValue after the changing notification has
                // fired, and the stored value stays as it was.
                _resource_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("resource_id");
            }
        }

        /// <summary>
        /// resource_zoom_type is optional, so null and 0 are different states, and this setter does
        /// not check the number.
        /// </summary>
        private global::System.Nullable<global::System.Int64> _resource_zoom_type;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> resource_zoom_type
        {
            get { return _resource_zoom_type; }
            set
            {
                this.ReportPropertyChanging("resource_zoom_type");
                _resource_zoom_type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("resource_zoom_type");
            }
        }

        /// <summary>
        /// page_id is kept only as a plain string. This class defines no navigation property, so
        /// any link to another row exists only through this value and is not checked here.
        /// </summary>
        private global::System.String _page_id;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String page_id
        {
            get { return _page_id; }
            set
            {
                this.ReportPropertyChanging("page_id");
                _page_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("page_id");
            }
        }

    }
    
    #endregion
    
}
