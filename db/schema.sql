-- Local database schema (db\UClass3.0Client.db3). Run by ConnFactory on the first connection;
-- every statement must be CREATE ... IF NOT EXISTS.

CREATE TABLE IF NOT EXISTS app_user (
    id TEXT PRIMARY KEY NOT NULL,
    nick TEXT,
    sex INTEGER NOT NULL DEFAULT 0,
    birthday TEXT,
    birthday_view INTEGER,
    phase TEXT,
    phase_id TEXT,
    grade_level TEXT,
    grade_level_id TEXT,
    area_ids TEXT,
    area_names TEXT,
    oicq TEXT,
    msn TEXT,
    address TEXT,
    zipcode TEXT,
    account_status INTEGER NOT NULL DEFAULT 0,
    account TEXT,
    password TEXT,
    cellphone TEXT,
    cellphone_view INTEGER NOT NULL DEFAULT 0,
    cellphone_valid INTEGER NOT NULL DEFAULT 0,
    name TEXT,
    mail TEXT,
    mail_valid INTEGER NOT NULL DEFAULT 0,
    mail_view INTEGER NOT NULL DEFAULT 0,
    first_login INTEGER,
    user_type INTEGER NOT NULL DEFAULT 0,
    last_login_date TEXT,
    login_times INTEGER NOT NULL DEFAULT 0,
    banlance REAL NOT NULL DEFAULT 0,
    org_id TEXT,
    org_name TEXT,
    org_account TEXT,
    created_date TEXT,
    logo BLOB,
    auto_login INTEGER NOT NULL DEFAULT 0,
    remember_password INTEGER NOT NULL DEFAULT 0,
    common_res_permit INTEGER NOT NULL DEFAULT 1,
    device_num INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS app_user_config (
    id TEXT PRIMARY KEY NOT NULL,
    name TEXT,
    value TEXT,
    [group] TEXT,
    user_id TEXT,
    tag1 TEXT,
    tag2 TEXT,
    tag3 TEXT
);

-- 商品（图书、多媒体书、教辅、特色资源、教学工程）
CREATE TABLE IF NOT EXISTS commidity (
    id TEXT PRIMARY KEY NOT NULL,
    platform_id TEXT,
    relation_com_id TEXT,
    com_name TEXT,
    com_type INTEGER NOT NULL DEFAULT 0,
    com_type_name TEXT,
    content_type INTEGER,
    content_type_name TEXT,
    usergroup_type INTEGER,
    usergroup_name TEXT,
    contentgroup_type INTEGER,
    contentgroup_type_name TEXT,
    phase TEXT,
    phase_id TEXT,
    grade_level TEXT,
    grade_level_id TEXT,
    subject TEXT,
    subject_id TEXT,
    publisher TEXT,
    publisher_id TEXT,
    fascicule TEXT,
    fascicule_id TEXT,
    book_edtion TEXT,
    book_edtion_id TEXT,
    keywords TEXT,
    shelf_type INTEGER NOT NULL DEFAULT 0,
    filename TEXT,
    price REAL NOT NULL DEFAULT 0,
    size INTEGER,
    cover BLOB,
    format INTEGER,
    format_name TEXT,
    book_in_time TEXT,
    modified_time TEXT,
    importer TEXT,
    modifier TEXT,
    shelf_time TEXT,
    shelfer TEXT,
    sys_version TEXT,
    download_times INTEGER NOT NULL DEFAULT 0,
    recommend INTEGER NOT NULL DEFAULT 0,
    praise_degree INTEGER,
    md5 TEXT,
    remark TEXT,
    com_order INTEGER,
    user_platform_id TEXT,
    licensed_path TEXT,
    validate_text TEXT,
    imported_time TEXT,
    last_read_time TEXT,
    last_read_pageindex INTEGER,
    download_time TEXT,
    update_time TEXT,
    data_status INTEGER,
    ID_ENTITY TEXT
);

-- 图书扩展信息，id 同 commidity.id
CREATE TABLE IF NOT EXISTS commidity_book (
    id TEXT PRIMARY KEY NOT NULL,
    platform_id TEXT,
    isbn TEXT,
    publisher_book_description TEXT,
    printed_time INTEGER NOT NULL DEFAULT 0,
    printedinfo TEXT,
    printedinfo_id TEXT,
    main_creator TEXT,
    language TEXT,
    title TEXT,
    rightinfo TEXT,
    pagesize TEXT,
    pagecount INTEGER NOT NULL DEFAULT 0,
    def_page_index INTEGER NOT NULL DEFAULT 0,
    content_page_index INTEGER NOT NULL DEFAULT 0,
    has_version TEXT,
    replaced_by TEXT,
    replaces TEXT,
    version_of TEXT,
    leaner TEXT,
    uri TEXT
);

-- 特色资源扩展信息，id 同 commidity.id
CREATE TABLE IF NOT EXISTS commidity_res_treasure (
    id TEXT PRIMARY KEY NOT NULL,
    platform_id TEXT,
    source TEXT,
    year INTEGER NOT NULL DEFAULT 0,
    book_edtion TEXT
);

-- 资源（用户资源、工程页面上的对象和填充图片）
CREATE TABLE IF NOT EXISTS resource (
    id TEXT PRIMARY KEY NOT NULL,
    commidity_id TEXT,
    commidity_platform_id TEXT,
    book_name TEXT,
    index_id INTEGER,
    chapter_id TEXT,
    chapter_name TEXT,
    title TEXT,
    filename TEXT,
    format_name TEXT,
    res_format TEXT,
    size INTEGER,
    x REAL,
    y REAL,
    width REAL,
    height REAL,
    rotation REAL,
    layer INTEGER,
    alpha REAL,
    is_locked INTEGER,
    is_def_open INTEGER NOT NULL DEFAULT 0,
    attributes TEXT,
    description TEXT,
    is_hotzone INTEGER,
    path TEXT,
    res_type TEXT,
    res_type_name TEXT,
    create_time TEXT,
    last_chage_time TEXT,
    user_platform_id TEXT,
    res_content_type TEXT,
    res_content_type_name TEXT,
    res_media_type TEXT,
    res_media_type_name TEXT,
    parentid TEXT,
    adaptive_type TEXT
);

-- 填充（页面背景）
CREATE TABLE IF NOT EXISTS fill (
    id TEXT PRIMARY KEY NOT NULL,
    type INTEGER,
    direction INTEGER,
    start_clr INTEGER,
    end_clr INTEGER,
    resource_id TEXT
);

-- 教学工程，id 同 commidity.id
CREATE TABLE IF NOT EXISTS teach_project (
    id TEXT PRIMARY KEY NOT NULL,
    def_page_fill_id TEXT,
    page_prefix TEXT,
    tag TEXT
);

-- 教学工程的流程结点
CREATE TABLE IF NOT EXISTS teach_flow_node (
    id TEXT PRIMARY KEY NOT NULL,
    name TEXT,
    node_index INTEGER NOT NULL DEFAULT 0,
    project_id TEXT
);

-- 教学工程的页面
CREATE TABLE IF NOT EXISTS teach_page (
    id TEXT PRIMARY KEY NOT NULL,
    name TEXT,
    page_index INTEGER,
    back_fill_id TEXT,
    x INTEGER,
    y INTEGER,
    width INTEGER,
    height INTEGER,
    thumbFileName TEXT,
    flow_node_id TEXT
);

-- 教学对象的属性（资源 res_id 的名值对）
CREATE TABLE IF NOT EXISTS teach_object_property (
    id TEXT PRIMARY KEY NOT NULL,
    res_id TEXT,
    name TEXT,
    the_value TEXT,
    description TEXT
);

-- 模型的扩展属性文本，ext1 为所属工程
CREATE TABLE IF NOT EXISTS table_extension (
    id TEXT PRIMARY KEY NOT NULL,
    tableName TEXT,
    tableValue TEXT,
    ext0 TEXT,
    ext1 TEXT
);

-- 书签
CREATE TABLE IF NOT EXISTS book_mark (
    id TEXT PRIMARY KEY NOT NULL,
    commdity_id TEXT,
    commdity_platform_id TEXT,
    user_platform_id TEXT,
    page_index INTEGER,
    label TEXT,
    create_time TEXT
);

-- 商城浏览记录
CREATE TABLE IF NOT EXISTS browserhistory (
    id TEXT PRIMARY KEY NOT NULL,
    platform_id TEXT,
    user_id TEXT,
    browsertime TEXT,
    html TEXT
);

-- 系统字典（服务器同步）
CREATE TABLE IF NOT EXISTS sys_dic (
    id INTEGER PRIMARY KEY,
    parent_id INTEGER,
    dic_name TEXT,
    dic_level INTEGER,
    dic_orderby INTEGER,
    dic_status TEXT,
    child_count INTEGER,
    cascade_dic_ids TEXT,
    [operator] TEXT
);

-- 教学班，id 自增
CREATE TABLE IF NOT EXISTS app_class (
    id INTEGER PRIMARY KEY,
    class_name TEXT,
    class_num TEXT,
    s_create_id TEXT
);

-- 作业（每用户每班级一份）
CREATE TABLE IF NOT EXISTS homework (
    id TEXT PRIMARY KEY NOT NULL,
    homework_id TEXT,
    distribute_id TEXT,
    title TEXT,
    memo TEXT,
    subject TEXT,
    subject_id TEXT,
    teacher_id TEXT,
    teacher_name TEXT,
    class_id TEXT,
    class_name TEXT,
    class_number INTEGER,
    topics_count INTEGER,
    create_time TEXT,
    publish_time TEXT,
    dead_line TEXT,
    state INTEGER,
    filePath TEXT,
    class_correct_rate REAL,
    a_count INTEGER,
    b_count INTEGER,
    c_count INTEGER,
    d_count INTEGER,
    finished_number INTEGER,
    finished_name TEXT,
    unfinished_number INTEGER,
    unfinished_name TEXT,
    user_id TEXT
);

-- 作业答题统计
CREATE TABLE IF NOT EXISTS homework_answer (
    id TEXT PRIMARY KEY NOT NULL,
    homework_classId TEXT,
    homework_distributeId TEXT,
    homework_completeId TEXT,
    student_id TEXT,
    student_name TEXT,
    c_status INTEGER,
    content TEXT,
    correctRate REAL,
    correct_count INTEGER,
    error_count INTEGER,
    objective_error_count INTEGER,
    subjective_error_count INTEGER,
    star_level INTEGER,
    used_times INTEGER,
    topicId TEXT,
    topicResult TEXT,
    user_id TEXT
);

-- 作业题目统计
CREATE TABLE IF NOT EXISTS homework_topic (
    id TEXT PRIMARY KEY NOT NULL,
    homework_classId TEXT,
    topic_id TEXT,
    rate REAL,
    answer_count INTEGER,
    user_id TEXT
);
