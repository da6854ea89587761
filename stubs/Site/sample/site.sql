-- Sample data for the course-site stand-in.
CREATE TABLE playlist(id TEXT, title TEXT, date TEXT, status TEXT, degree TEXT);
CREATE TABLE content(id TEXT, playlist_id TEXT, title TEXT, date TEXT, status TEXT);
CREATE TABLE content2(id TEXT, playlist_id TEXT, title TEXT, date TEXT, status TEXT);
CREATE TABLE gameinfos(playlist_id TEXT, gameid TEXT, game_type TEXT, status TEXT, audioid TEXT);
CREATE TABLE gameinfos2(playlist_id TEXT, gameid TEXT, game_type TEXT, status TEXT, audioid TEXT);
CREATE TABLE konuanlatim(uniqid TEXT, id TEXT, title TEXT);
CREATE TABLE konuanlatim2(uniqid TEXT, id TEXT, title TEXT);
CREATE TABLE gamequestions(gameid TEXT, imageid TEXT, correct_answer TEXT);
CREATE TABLE gamequestions2(gameid TEXT, imageid TEXT, correct_answer TEXT);
CREATE TABLE completed(user_id TEXT, lesson_id TEXT);
CREATE VIEW completed_units AS
WITH l AS (SELECT id, playlist_id FROM content WHERE status='active' UNION ALL SELECT id, playlist_id FROM content2 WHERE status='active')
SELECT u.user_id, p.playlist_id FROM (SELECT DISTINCT user_id FROM completed) u, (SELECT DISTINCT playlist_id FROM l) p
WHERE NOT EXISTS (SELECT 1 FROM l WHERE l.playlist_id=p.playlist_id AND NOT EXISTS (SELECT 1 FROM completed c WHERE c.user_id=u.user_id AND c.lesson_id=l.id));
INSERT INTO playlist VALUES('1','Unit 1 - Greetings','2024-01-02','active','Beginning'),('2','Unit 2 - Colours','2024-01-01','active','Beginning'),('9','Unit 9 - Old','2024-01-03','passive','Beginning'),('3','Unit 1 - Family','2024-02-01','active','GoingForward'),('4','Unit 2 - Food','2024-02-02','active','GoingForward');
INSERT INTO content VALUES('11','1','Lesson 1 - Hello','2024-01-02','active'),('12','1','Lesson 2 - Goodbye','2024-01-03','active'),('13','1','Lesson 3 - Old','2024-01-04','passive'),('21','2','Lesson 1 - Red and Blue','2024-01-01','active');
INSERT INTO content2 VALUES('31','3','Lesson 1 - Mother','2024-02-01','active'),('41','4','Lesson 1 - Bread','2024-02-02','active');
INSERT INTO konuanlatim VALUES('k11_10','11','Nice to meet you.'),('k11_1','11','Hello!'),('k11_2','11','Hi, how are you?'),('k12_1','12','Goodbye!'),('k12_2','12','See you later.'),('k21_1','21','Red'),('k21_2','21','Blue');
INSERT INTO konuanlatim2 VALUES('k31_1','31','Mother'),('k31_2','31','My mother is kind.'),('k41_1','41','Bread'),('k41_2','41','I like bread.');
INSERT INTO gameinfos VALUES('1','101','drag','active',''),('1','102','multiple','active','');
INSERT INTO gameinfos2 VALUES('3','301','drag','active','');
INSERT INTO gamequestions VALUES('101','g101_1','cat'),('101','g101_2','dog'),('101','g101_3','bird'),('102','g102_1','red'),('102','g102_2','blue');
INSERT INTO gamequestions2 VALUES('301','g301_1','mother'),('301','g301_2','father'),('301','g301_3','sister');
