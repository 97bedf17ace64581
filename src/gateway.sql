-- Tables of the gateway's target database (gateway.conf TARGET.*), with the columns the code reads and writes.
-- nextsmsstatus is not here: the gateway creates it itself (SchemaInstaller) when the database side starts.

-- The school tables the keyword auto-reply (CommandProcessor, AutoReply.cs) reads.
CREATE TABLE IF NOT EXISTS kelas (
  id INT NOT NULL PRIMARY KEY,
  nama_kelas VARCHAR(50) NOT NULL DEFAULT '',
  konsentrasi_keahlian VARCHAR(100) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS siswa (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  nis VARCHAR(20) NOT NULL,
  nama_lengkap VARCHAR(100) NOT NULL DEFAULT '',
  fid_kelas INT NOT NULL DEFAULT 0,
  nomor_hp1 VARCHAR(20) NOT NULL DEFAULT '',
  jabatan VARCHAR(50) NOT NULL DEFAULT '',
  tanggal_lahir DATE NULL,
  jk CHAR(1) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS pendidik (
  nis VARCHAR(20) NOT NULL,
  nama_lengkap VARCHAR(100) NOT NULL DEFAULT '',
  tanggal_lahir DATE NULL,
  fid_kelas_asuh INT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8;

-- keterangan: the absence code (0..4) the replies print as a letter.
CREATE TABLE IF NOT EXISTS absen (
  fid_siswa INT NOT NULL,
  waktu DATETIME NOT NULL,
  keterangan VARCHAR(2) NOT NULL DEFAULT '0',
  log DATETIME NOT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS absen_jadwal (
  id INT NOT NULL PRIMARY KEY,
  waktu_pagi INT NOT NULL DEFAULT 0,
  keterangan_pagi INT NOT NULL DEFAULT 0,
  waktu_siang INT NOT NULL DEFAULT 0,
  keterangan_siang INT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8;

-- Received messages (GatewayStore.MarkReceived); is_reply '1' once answered.
CREATE TABLE IF NOT EXISTS gateway_inbox (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  sender VARCHAR(20) NOT NULL,
  message TEXT NOT NULL,
  is_reply CHAR(1) NOT NULL DEFAULT '0'
) DEFAULT CHARSET=utf8;

-- Messages waiting to go out (GatewayStore.Flush); sent: '0' waiting, '1' handed to a modem, '2' sent.
CREATE TABLE IF NOT EXISTS smsgateway_outbox (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  phone VARCHAR(20) NOT NULL,
  message TEXT NOT NULL,
  sent CHAR(1) NOT NULL DEFAULT '0'
) DEFAULT CHARSET=utf8;

-- The History and Report windows' lines (GatewayStore.WriteLog/WriteReport).
CREATE TABLE IF NOT EXISTS smsgateway_log (
  log_time DATETIME NOT NULL,
  source VARCHAR(50) NOT NULL,
  message TEXT NOT NULL,
  detail TEXT NOT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS smsgateway_report (
  log_time DATETIME NOT NULL,
  source VARCHAR(50) NOT NULL,
  message TEXT NOT NULL,
  detail TEXT NOT NULL
) DEFAULT CHARSET=utf8;

-- Contacts: History's client-name lookup, the bulk window's Select list, and the senders the auto-reply answers.
CREATE TABLE IF NOT EXISTS clients (
  client_name VARCHAR(100) NOT NULL,
  office_phone1 VARCHAR(20) NOT NULL DEFAULT '',
  office_phone2 VARCHAR(20) NOT NULL DEFAULT '',
  home_phone1 VARCHAR(20) NOT NULL DEFAULT '',
  home_phone2 VARCHAR(20) NOT NULL DEFAULT '',
  cellular_phone1 VARCHAR(20) NOT NULL DEFAULT '',
  cellular_phone2 VARCHAR(20) NOT NULL DEFAULT '',
  ext_phone1 VARCHAR(20) NOT NULL DEFAULT '',
  ext_phone2 VARCHAR(20) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8;

-- The installation mark DatabaseLogin checks.
CREATE TABLE IF NOT EXISTS aplikasi (
  nama VARCHAR(50) NOT NULL PRIMARY KEY
) DEFAULT CHARSET=utf8;
INSERT IGNORE INTO aplikasi (nama) VALUES ('SMSGATEWAY');
