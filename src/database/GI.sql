-- Schema of database\GI.mdb. The build makes GI.mdb from this file when none is there yet.
create table Patient (ID varchar(50), Name varchar(50), Age varchar(50), Height varchar(50),
    Contact varchar(50), Bed varchar(50), HosID varchar(50), Gender varchar(50), Weight varchar(50),
    Marital varchar(50), Symptom varchar(255), RegDate varchar(50), requestDpt varchar(50),
    exeDpt varchar(50), addr varchar(50), remark varchar(50));
create table Doctor (Name varchar(50), Addr varchar(255));
create table Therapy (CheckID varchar(50), PatientID varchar(50), PatientName varchar(50),
    CheckItem varchar(50), FilePath varchar(255), DoctorName varchar(50), CheckDate varchar(50),
    isDone boolean);
create table Diagnosis (CheckID varchar(50), SDNN varchar(50), SDNNIndex varchar(50),
    SDANN varchar(50), RMSSD varchar(50), SDSD varchar(50), PNN50 varchar(50), rrMean varchar(50),
    LF varchar(50), HF varchar(50), TPower varchar(50), Ratio varchar(50), VLF varchar(50),
    Ratio21 varchar(50), Ratio22 varchar(50), Ratio31 varchar(50), Ratio32 varchar(50));
