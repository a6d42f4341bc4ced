using System.Data.EntityClient;
using System.Data.Objects;

namespace DorlaTo.Model.Database
{
    #region Contexts
    
    /// <summary>
    /// Object context over the SQLite model. Each entity set is exposed as an ObjectSet property
    /// whose name matches the entity set name in the "SqlitDBEntities" container, so renaming one
    /// without the other breaks CreateObjectSet and AddObject at run time, not at compile time.
    /// </summary>
    public class SqlitDBEntities : ObjectContext
    {
        #region Constructors
        
        /// <summary>
        /// Initializes a new SqlitDBEntities object using the connection string found in the 'SqlitDBEntities' section of the application configuration file.
        /// </summary>
        public SqlitDBEntities()
            : base("name=SqlitDBEntities", "SqlitDBEntities")
        {
            // Lazy loading is switched on in every constructor so navigation properties load on
            // first access; turning it off in only one constructor would make the same query
            // behave differently depending on how the context was built.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new SqlitDBEntities object.
        /// </summary>
        public SqlitDBEntities(string connectionString)
            : base(connectionString, "SqlitDBEntities")
        {
            // The string may be a named connection ("name=...") or a full entity connection
            // string; the container name stays "SqlitDBEntities" either way so the entity set
            // lookups below still resolve.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new SqlitDBEntities object.
        /// </summary>
        public SqlitDBEntities(EntityConnection connection)
            : base(connection, "SqlitDBEntities")
        {
            // This overload lets a caller supply an already wrapped EntityConnection, which is how
            // the tracing subclass injects its provider; the container name must still match the
            // model.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion
        #region ObjectSet Properties
        
        /// <summary>
        /// Each set is created on first access and then cached in its backing field, so repeated
        /// reads return the same ObjectSet instance for the life of the context. The
        /// check-then-assign is not locked, which fits an ObjectContext used from one thread at a
        /// time.
        /// </summary>
        public ObjectSet<app_class> app_class
        {
            get
            {
                if ((_app_class == null))
                {
                    // The string passed here is the entity set name in the model, not the CLR type
                    // name; it has to stay equal to the property name and to the AddTo method
                    // below.
                    _app_class = base.CreateObjectSet<app_class>("app_class");
                }
                return _app_class;
            }
        }
        private ObjectSet<app_class> _app_class;
    
        public ObjectSet<app_user> app_user
        {
            get
            {
                if ((_app_user == null))
                {
                    _app_user = base.CreateObjectSet<app_user>("app_user");
                }
                return _app_user;
            }
        }
        private ObjectSet<app_user> _app_user;
    
        public ObjectSet<app_user_config> app_user_config
        {
            get
            {
                if ((_app_user_config == null))
                {
                    _app_user_config = base.CreateObjectSet<app_user_config>("app_user_config");
                }
                return _app_user_config;
            }
        }
        private ObjectSet<app_user_config> _app_user_config;
    
        public ObjectSet<book_mark> book_mark
        {
            get
            {
                if ((_book_mark == null))
                {
                    _book_mark = base.CreateObjectSet<book_mark>("book_mark");
                }
                return _book_mark;
            }
        }
        private ObjectSet<book_mark> _book_mark;
    
        public ObjectSet<browserhistory> browserhistory
        {
            get
            {
                if ((_browserhistory == null))
                {
                    _browserhistory = base.CreateObjectSet<browserhistory>("browserhistory");
                }
                return _browserhistory;
            }
        }
        private ObjectSet<browserhistory> _browserhistory;
    
        /// <summary>
        /// The spelling "commidity" is the model's entity set name and must be kept as is here, in
        /// the AddTo method and in the mapping.
        /// </summary>
        public ObjectSet<commidity> commidity
        {
            get
            {
                if ((_commidity == null))
                {
                    _commidity = base.CreateObjectSet<commidity>("commidity");
                }
                return _commidity;
            }
        }
        private ObjectSet<commidity> _commidity;
    
        public ObjectSet<commidity_book> commidity_book
        {
            get
            {
                if ((_commidity_book == null))
                {
                    _commidity_book = base.CreateObjectSet<commidity_book>("commidity_book");
                }
                return _commidity_book;
            }
        }
        private ObjectSet<commidity_book> _commidity_book;
    
        public ObjectSet<commidity_res_treasure> commidity_res_treasure
        {
            get
            {
                if ((_commidity_res_treasure == null))
                {
                    _commidity_res_treasure = base.CreateObjectSet<commidity_res_treasure>("commidity_res_treasure");
                }
                return _commidity_res_treasure;
            }
        }
        private ObjectSet<commidity_res_treasure> _commidity_res_treasure;
    
        public ObjectSet<downloadrecorder> downloadrecorder
        {
            get
            {
                if ((_downloadrecorder == null))
                {
                    _downloadrecorder = base.CreateObjectSet<downloadrecorder>("downloadrecorder");
                }
                return _downloadrecorder;
            }
        }
        private ObjectSet<downloadrecorder> _downloadrecorder;
    
        public ObjectSet<fill> fill
        {
            get
            {
                if ((_fill == null))
                {
                    _fill = base.CreateObjectSet<fill>("fill");
                }
                return _fill;
            }
        }
        private ObjectSet<fill> _fill;
    
        /// <summary>
        /// Link set joining schedules, resources and users, exposed like the others with the same
        /// lazy creation.
        /// </summary>
        public ObjectSet<rel_schedule_resource_user> rel_schedule_resource_user
        {
            get
            {
                if ((_rel_schedule_resource_user == null))
                {
                    _rel_schedule_resource_user = base.CreateObjectSet<rel_schedule_resource_user>("rel_schedule_resource_user");
                }
                return _rel_schedule_resource_user;
            }
        }
        private ObjectSet<rel_schedule_resource_user> _rel_schedule_resource_user;
    
        public ObjectSet<resource> resource
        {
            get
            {
                if ((_resource == null))
                {
                    _resource = base.CreateObjectSet<resource>("resource");
                }
                return _resource;
            }
        }
        private ObjectSet<resource> _resource;
    
        public ObjectSet<schedule_course> schedule_course
        {
            get
            {
                if ((_schedule_course == null))
                {
                    _schedule_course = base.CreateObjectSet<schedule_course>("schedule_course");
                }
                return _schedule_course;
            }
        }
        private ObjectSet<schedule_course> _schedule_course;
    
        public ObjectSet<sys_dic> sys_dic
        {
            get
            {
                if ((_sys_dic == null))
                {
                    _sys_dic = base.CreateObjectSet<sys_dic>("sys_dic");
                }
                return _sys_dic;
            }
        }
        private ObjectSet<sys_dic> _sys_dic;
    
        public ObjectSet<teach_flow_node> teach_flow_node
        {
            get
            {
                if ((_teach_flow_node == null))
                {
                    _teach_flow_node = base.CreateObjectSet<teach_flow_node>("teach_flow_node");
                }
                return _teach_flow_node;
            }
        }
        private ObjectSet<teach_flow_node> _teach_flow_node;
    
        public ObjectSet<teach_object_property> teach_object_property
        {
            get
            {
                if ((_teach_object_property == null))
                {
                    _teach_object_property = base.CreateObjectSet<teach_object_property>("teach_object_property");
                }
                return _teach_object_property;
            }
        }
        private ObjectSet<teach_object_property> _teach_object_property;
    
        public ObjectSet<teach_page> teach_page
        {
            get
            {
                if ((_teach_page == null))
                {
                    _teach_page = base.CreateObjectSet<teach_page>("teach_page");
                }
                return _teach_page;
            }
        }
        private ObjectSet<teach_page> _teach_page;
    
        public ObjectSet<teach_project> teach_project
        {
            get
            {
                if ((_teach_project == null))
                {
                    _teach_project = base.CreateObjectSet<teach_project>("teach_project");
                }
                return _teach_project;
            }
        }
        private ObjectSet<teach_project> _teach_project;
    
        /// <summary>
        /// Same cache-on-first-use pattern; the order of these properties has no effect on
        /// behaviour.
        /// </summary>
        public ObjectSet<table_extension> table_extension
        {
            get
            {
                if ((_table_extension == null))
                {
                    _table_extension = base.CreateObjectSet<table_extension>("table_extension");
                }
                return _table_extension;
            }
        }
        private ObjectSet<table_extension> _table_extension;
    
        public ObjectSet<teach_object> teach_object
        {
            get
            {
                if ((_teach_object == null))
                {
                    _teach_object = base.CreateObjectSet<teach_object>("teach_object");
                }
                return _teach_object;
            }
        }
        private ObjectSet<teach_object> _teach_object;
    
        public ObjectSet<homework_topic> homework_topic
        {
            get
            {
                if ((_homework_topic == null))
                {
                    _homework_topic = base.CreateObjectSet<homework_topic>("homework_topic");
                }
                return _homework_topic;
            }
        }
        private ObjectSet<homework_topic> _homework_topic;
    
        public ObjectSet<homework> homework
        {
            get
            {
                if ((_homework == null))
                {
                    _homework = base.CreateObjectSet<homework>("homework");
                }
                return _homework;
            }
        }
        private ObjectSet<homework> _homework;
    
        public ObjectSet<homework_answer> homework_answer
        {
            get
            {
                if ((_homework_answer == null))
                {
                    _homework_answer = base.CreateObjectSet<homework_answer>("homework_answer");
                }
                return _homework_answer;
            }
        }
        private ObjectSet<homework_answer> _homework_answer;
    
        public ObjectSet<exercise> exercise
        {
            get
            {
                if ((_exercise == null))
                {
                    _exercise = base.CreateObjectSet<exercise>("exercise");
                }
                return _exercise;
            }
        }
        private ObjectSet<exercise> _exercise;

        #endregion

        #region AddTo Methods

        /// <summary>
        /// Deprecated Method for adding a new object to the app_class EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToapp_class(app_class app_class)
        {
            // AddObject attaches the entity in the Added state; nothing reaches the database until
            // SaveChanges is called on this context. Adding an entity that is already tracked by
            // another context raises an exception.
            base.AddObject("app_class", app_class);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the app_user EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToapp_user(app_user app_user)
        {
            base.AddObject("app_user", app_user);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the app_user_config EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToapp_user_config(app_user_config app_user_config)
        {
            base.AddObject("app_user_config", app_user_config);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the book_mark EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTobook_mark(book_mark book_mark)
        {
            base.AddObject("book_mark", book_mark);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the browserhistory EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTobrowserhistory(browserhistory browserhistory)
        {
            base.AddObject("browserhistory", browserhistory);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the commidity EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTocommidity(commidity commidity)
        {
            // The set name passed here must match the commidity property above, including its
            // spelling.
            base.AddObject("commidity", commidity);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the commidity_book EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTocommidity_book(commidity_book commidity_book)
        {
            base.AddObject("commidity_book", commidity_book);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the commidity_res_treasure EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTocommidity_res_treasure(commidity_res_treasure commidity_res_treasure)
        {
            base.AddObject("commidity_res_treasure", commidity_res_treasure);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the downloadrecorder EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTodownloadrecorder(downloadrecorder downloadrecorder)
        {
            base.AddObject("downloadrecorder", downloadrecorder);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the fill EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTofill(fill fill)
        {
            base.AddObject("fill", fill);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the rel_schedule_resource_user EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTorel_schedule_resource_user(rel_schedule_resource_user rel_schedule_resource_user)
        {
            // Adds a row to the schedule/resource/user link set; the same Added-until-SaveChanges
            // rule applies.
            base.AddObject("rel_schedule_resource_user", rel_schedule_resource_user);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the resource EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToresource(resource resource)
        {
            base.AddObject("resource", resource);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the schedule_course EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToschedule_course(schedule_course schedule_course)
        {
            base.AddObject("schedule_course", schedule_course);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the sys_dic EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTosys_dic(sys_dic sys_dic)
        {
            base.AddObject("sys_dic", sys_dic);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the teach_flow_node EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToteach_flow_node(teach_flow_node teach_flow_node)
        {
            base.AddObject("teach_flow_node", teach_flow_node);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the teach_object_property EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToteach_object_property(teach_object_property teach_object_property)
        {
            base.AddObject("teach_object_property", teach_object_property);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the teach_page EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToteach_page(teach_page teach_page)
        {
            base.AddObject("teach_page", teach_page);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the teach_project EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToteach_project(teach_project teach_project)
        {
            base.AddObject("teach_project", teach_project);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the table_extension EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTotable_extension(table_extension table_extension)
        {
            base.AddObject("table_extension", table_extension);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the teach_object EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToteach_object(teach_object teach_object)
        {
            base.AddObject("teach_object", teach_object);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the homework_topic EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTohomework_topic(homework_topic homework_topic)
        {
            base.AddObject("homework_topic", homework_topic);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the homework EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTohomework(homework homework)
        {
            base.AddObject("homework", homework);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the homework_answer EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTohomework_answer(homework_answer homework_answer)
        {
            base.AddObject("homework_answer", homework_answer);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the exercise EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToexercise(exercise exercise)
        {
            // Last of the AddTo wrappers; each one is equivalent to calling Add on the matching
            // ObjectSet property.
            base.AddObject("exercise", exercise);
        }

        #endregion
    }

    #endregion
}
