-- Source of HCSR_Master_Resources.lib (sqlite3 HCSR_Master_Resources.lib < HCSR_Master_Resources.sql):
-- the master library of materials, stiffener profiles, cutouts and brackets.
CREATE TABLE Material_Units (Unit_Id INTEGER PRIMARY KEY, Yield_Strength TEXT NOT NULL, Tensile_Strength TEXT NOT NULL, Youngs_Modulus TEXT NOT NULL, Density TEXT);
INSERT INTO Material_Units VALUES (1,'N/mm2','N/mm2','N/mm2','t/m3');
CREATE TABLE Materials (MaterialId INTEGER PRIMARY KEY, Material_Name TEXT NOT NULL, Yield_Strength REAL NOT NULL, Tensile_Strength REAL NOT NULL, Material_Factor_K REAL NOT NULL, Youngs_Modulus REAL NOT NULL, Density REAL NOT NULL, Poison_Ratio REAL NOT NULL, Unit INTEGER);
INSERT INTO Materials VALUES (1,'MS',235,400,1.0,206000,7.85,0.3,1),(2,'HT32',315,440,0.78,206000,7.85,0.3,1),(3,'HT36',355,490,0.72,206000,7.85,0.3,1),(4,'HT40',390,510,0.68,206000,7.85,0.3,1);
CREATE TABLE Stiffener_Country (Country_Id INTEGER PRIMARY KEY, Country_Name TEXT NOT NULL);
INSERT INTO Stiffener_Country VALUES (1,'European'),(2,'Japanese');
CREATE TABLE Stiffener_Type (Type_Id INTEGER PRIMARY KEY, Type TEXT NOT NULL);
INSERT INTO Stiffener_Type VALUES (1,'FLAT'),(2,'HOLB'),(3,'UANG'),(4,'BTEE');
CREATE TABLE Stiffener_Units (Id INTEGER PRIMARY KEY, Dimension TEXT NOT NULL, Area TEXT, Moment_of_inertia TEXT, Section_Modulus TEXT, Angle TEXT);
INSERT INTO Stiffener_Units VALUES (1,'mm','cm2','cm4','cm3','deg');
CREATE TABLE Stiffeners (StiffenerId INTEGER PRIMARY KEY, Description TEXT NOT NULL, Country TEXT NOT NULL, Type TEXT, Country_ID TEXT, DW REAL, BF REAL, TW REAL, TF REAL, R1 REAL, R2 REAL, R3 REAL, H REAL, C REAL, S REAL, Alpha REAL, Beta REAL, Unit INTEGER, StiffenerProfileType TEXT, tlb REAL, B1f REAL, TUW REAL, TLW REAL);
INSERT INTO Stiffeners VALUES
 (1,'FB 200x12','European','FLAT','EU',200,0,12,0,0,0,0,0,0,0,0,0,1,'FLAT',0,0,0,0),
 (2,'HP 220x11','European','HOLB','EU',220,0,11,0,0,0,0,0,0,0,0,0,1,'HOLB',0,0,0,0),
 (3,'L 250x90x10/15','European','UANG','EU',250,90,10,15,0,0,0,0,0,0,0,0,1,'UANG',0,0,0,0),
 (4,'T 400x12+150x16','European','BTEE','EU',400,150,12,16,0,0,0,0,0,0,0,0,1,'BTEE',0,0,0,0);
CREATE TABLE Stiffeners_Stub AS SELECT * FROM Stiffeners;
CREATE TABLE CutOut_Stub (CutOutId INTEGER PRIMARY KEY, H1 REAL NOT NULL, H2 REAL NOT NULL, H3 REAL NOT NULL, H4 REAL, H5 REAL, Width REAL, ResourceType TEXT, CutOutType TEXT NOT NULL, Description TEXT);
INSERT INTO CutOut_Stub VALUES (1,50,30,20,0,0,60,'RuleDefined','Type1','Slot type 1'),(2,60,35,25,0,0,80,'RuleDefined','Type2','Slot type 2');
CREATE TABLE Bracket_Stub (BracketId INTEGER PRIMARY KEY, BracketType TEXT NOT NULL, ResourceType TEXT, D1 REAL, D2 REAL, D3 REAL, D4 REAL, D5 REAL, D6 REAL, ToeHeightF1 REAL, ToeHeightF2 REAL, R REAL, R1 REAL, R2 REAL);
INSERT INTO Bracket_Stub VALUES (1,'SymmetricalFace','RuleDefined',300,300,0,0,0,0,15,15,0,0,0),(2,'AsymmetricalFlange','RuleDefined',400,400,0,0,0,0,20,20,50,0,0);
