-- Source of LdcsInit.db (sqlite3 LdcsInit.db < LdcsInit.sql): the LDCS master pattern tables that
-- DACProcessMasterData queries (GetFilteredPatterns, GetMasterLCF).
CREATE TABLE rule_version (id INTEGER PRIMARY KEY, rule_date TEXT NOT NULL);
INSERT INTO rule_version VALUES (1,'5/14/2013');
CREATE TABLE master_loading_parameter (parm_id INTEGER NOT NULL, ship_type TEXT NOT NULL, grp_name TEXT, sub_grp_name TEXT, parm_name TEXT, PRIMARY KEY (parm_id, ship_type));
INSERT INTO master_loading_parameter VALUES
 (1,'OT','Draught','Draught','T'),(2,'OT','SWBM','SWBM','Msw'),(3,'OT','Tank','Cargo','CargoTanks'),
 (1,'BC','Draught','Draught','T'),(2,'BC','SWBM','SWBM','Msw'),(3,'BC','Hold','Cargo','MidHold');
CREATE TABLE master_loading_pattern (pattern_id INTEGER NOT NULL, rule_version_id INTEGER NOT NULL, ship_type TEXT NOT NULL, pattern_name TEXT, pattern_grp_name TEXT,
 notation TEXT, model_type TEXT, analysis_type TEXT, applicability TEXT, cross_tie TEXT, loading_manual TEXT, option TEXT, mid_status TEXT, multiport TEXT, b_hold_location TEXT,
 PRIMARY KEY (pattern_id, rule_version_id, ship_type));
INSERT INTO master_loading_pattern VALUES
 (1,1,'OT','A1','FullLoad','NULL','Midship','STR','Mandatory','NULL','NULL','NULL','NULL','NULL','NULL'),
 (2,1,'OT','A2','NormalBallast','NULL','Midship','STR','Mandatory','NULL','NULL','M','NULL','NULL','NULL'),
 (3,1,'OT','A3','Harbour','NULL','Midship','STR','Conditional','A','NULL','NULL','NULL','NULL','NULL'),
 (4,1,'OT','F1','FullLoad','NULL','Midship','FAT','Mandatory','NULL','NULL','NULL','NULL','NULL','NULL'),
 (1,1,'BC','S1','FullLoad','A','Midship','STR','Mandatory','NULL','NULL','NULL','Empty','NULL','NULL'),
 (2,1,'BC','S2','AltBlock','A','Midship','STR','Conditional','NULL','BLA','NULL','Empty','NULL','NULL'),
 (3,1,'BC','S3','MultiPort','A','Midship','STR','Conditional','NULL','NULL','NULL','Empty','MP','NULL');
CREATE TABLE master_pattern_parameter (pattern_id INTEGER NOT NULL, parm_id INTEGER NOT NULL, rule_version_id INTEGER NOT NULL, ship_type TEXT NOT NULL, parm_value TEXT);
INSERT INTO master_pattern_parameter VALUES
 (1,1,1,'OT','Ts'),(1,2,1,'OT','Msw_hog'),(1,3,1,'OT','Full'),(2,1,1,'OT','Tbal'),(2,2,1,'OT','Msw_sag'),(3,1,1,'OT','Tbal'),(4,1,1,'OT','Ts'),
 (1,1,1,'BC','Ts'),(1,2,1,'BC','Msw_hog'),(1,3,1,'BC','Empty'),(2,1,1,'BC','Ts'),(2,3,1,'BC','Empty'),(3,1,1,'BC','Ts');
CREATE TABLE master_edw_lcf (analysis_type TEXT NOT NULL, lcf_set INTEGER NOT NULL, pattern_name TEXT NOT NULL, HSM_1 TEXT, HSM_2 TEXT, FSM_1 TEXT, BSR_1P TEXT, BSP_1P TEXT, OST_1P TEXT, OSA_1P TEXT, remark_1 TEXT, remark_2 TEXT, remark_3 TEXT, remark_4 TEXT);
INSERT INTO master_edw_lcf VALUES ('STR',1,'A1','1','0','0','1','0','0','0','','','',''),('STR',1,'A2','0','1','0','0','1','0','0','','','',''),('FAT',1,'F1','1','0','1','0','0','1','0','','','','');
CREATE TABLE master_edw_lcf_2017 AS SELECT * FROM master_edw_lcf;
