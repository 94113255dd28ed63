<?xml version="1.0" encoding="utf-8"?>
<!-- A PAT file saved by a PAT-800 meter: its test memory, read like a meter (device code 34). -->
<meter model="PAT-800" SN="P5001" soft="1.05">
<bank number="1"><cell number="1"><resultSet><timeResult><resultID>23259</resultID><name>Data</name><unit></unit><value>1765000000</value></timeResult><barcodeResult><resultID>2005</resultID><name>Kod</name><value>EAN00001</value></barcodeResult><logicalResult><resultID>2004</resultID><name>Oględziny</name><value>OK</value></logicalResult><numericResult><resultID>2001</resultID><name>Rpe</name><unit>Ω</unit><value>0.10</value></numericResult><numericResult><resultID>2002</resultID><name>Riso</name><unit>MΩ</unit><value>&gt;99.9</value></numericResult><numericResult><resultID>2003</resultID><name>Iub</name><unit>mA</unit><value>0.20</value></numericResult><logicalResult><resultID>2006</resultID><name>Ocena</name><value>POZYTYWNA</value></logicalResult></resultSet></cell></bank>
</meter>
