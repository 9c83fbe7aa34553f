CREATE TABLE FEFactura (
   EmpresaId BIGINT NOT NULL,
   FEFechaAlta DATETIME NOT NULL,
   FECabId BIGINT NOT NULL,
   FERECDocRecep VARCHAR(20),
   FEHash VARCHAR(100),
   SobreEEId BIGINT,
   FEIDDocFchEmis DATETIME,
   FEIDDocNro INT,
   FEIDDocSerie VARCHAR(2),
   FEEMIRznSoc VARCHAR(150),
   PRIMARY KEY (EmpresaId, FEFechaAlta, FECabId)
);
CREATE TABLE eFacRUTEmisorMailList (
   eFacRUTEmisorDocNro CHAR(12) NOT NULL,
   eFacRUTEmisorMail VARCHAR(100) NOT NULL,
   PRIMARY KEY (eFacRUTEmisorDocNro, eFacRUTEmisorMail)
);
CREATE TABLE SobreEE (
   EmpresaId BIGINT NOT NULL,
   SobreEEId BIGINT NOT NULL,
   SobreEEXml TEXT,
   PRIMARY KEY (EmpresaId, SobreEEId)
);
